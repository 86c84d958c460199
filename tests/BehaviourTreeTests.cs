using System.Collections.Generic;
using System.Threading;
using BehaviourTree;
using BehaviourTree.ExtensionNodes;
using Xunit;

public class BehaviourTreeTests
{
    // ---- Job: build a tree (root, selector, sequence with a condition, actions) and run it

    [Fact]
    public void Tree_RunsTheSequenceWhileItsConditionHoldsElseFallsBackToPatrol()
    {
        BehaviorTree bt = new BehaviorTree("guard");
        RootNode root = new RootNode(bt);
        SelectorNode selector = new SelectorNode(bt);
        root.DirecteNode = selector;

        SequenceNode attack = new SequenceNode(bt);
        attack.AddCondNode(new ConditionNode(bt, args => bt.Blackboard.GetData<bool>((string)args), "enemyInSight"));
        int attacks = 0;
        ActionNode hit = new ActionNode(bt);
        hit.Action = () => { attacks++; return TaskState.Success; };
        attack.AddNode(hit);
        selector.AddNode(attack);
        selector.AddNode(new ExtRefreshPatrolMoveDirectionActionNode(bt));

        // No enemy: the condition fails the sequence and the selector runs the patrol action.
        Assert.Equal(TaskState.Running, root.Update());
        Assert.Equal(0, attacks);
        Assert.True(bt.Blackboard.GetData<bool>("isRefreshMoveDirection"));

        bt.Blackboard.AddData("isRefreshMoveDirection", false);
        root.AddBBData("enemyInSight", true);
        Assert.Equal(TaskState.Running, root.Update());
        Assert.Equal(1, attacks);
        Assert.False(bt.Blackboard.GetData<bool>("isRefreshMoveDirection"));
        Assert.Equal(root, selector.ParanNode);
    }

    // ---- Rules the tree rests on

    [Fact]
    public void PrioritySelector_TriesLowerPriorityFirstAndResortsWhenAPriorityChanges()
    {
        BehaviorTree bt = new BehaviorTree("p");
        PrioritySelectorNode selector = new PrioritySelectorNode(bt);
        List<string> ran = new List<string>();
        ActionNode a = new ActionNode(bt) { Priority = 2, Action = () => { ran.Add("a"); return TaskState.Success; } };
        ActionNode b = new ActionNode(bt) { Priority = 1, Action = () => { ran.Add("b"); return TaskState.Success; } };
        selector.AddNode(a);
        selector.AddNode(b);

        Assert.Equal(TaskState.Success, selector.Update());
        b.Priority = 3;
        selector.Update();
        Assert.Equal(new[] { "b", "a" }, ran);
    }

    [Fact]
    public void Sequence_StopsAtAFailingChildAndRunsNoChildWithoutAConditionNode()
    {
        BehaviorTree bt = new BehaviorTree("s");
        SequenceNode seq = new SequenceNode(bt);
        seq.AddCondNode(new ConditionNode(bt, args => true, null));
        int after = 0;
        seq.AddNode(new ActionNode(bt) { Action = () => TaskState.Failure });
        seq.AddNode(new ActionNode(bt) { Action = () => { after++; return TaskState.Success; } });
        Assert.Equal(TaskState.Failure, seq.Update());
        Assert.Equal(0, after);

        // No condition nodes: the sequence reports Running and never reaches its children.
        SequenceNode bare = new SequenceNode(bt);
        bare.AddNode(new ActionNode(bt) { Action = () => { after++; return TaskState.Success; } });
        Assert.Equal(TaskState.Running, bare.Update());
        Assert.Equal(0, after);
    }

    [Fact]
    public void Wait_IsRunningUntilItsTimePassesThenReportsItsNextNode()
    {
        BehaviorTree bt = new BehaviorTree("w");
        WaitNode wait = new WaitNode(bt) { WaitTime = 0.05f, NextNode = new ActionNode(bt) { Action = () => TaskState.Failure } };
        Assert.Equal(TaskState.Running, wait.Update());
        Thread.Sleep(120);
        Assert.Equal(TaskState.Failure, wait.Update());
        Assert.Equal(TaskState.Running, wait.Update());
    }

    [Fact]
    public void Toggle_PausesAndResumesTheInterruptedNode()
    {
        BehaviorTree bt = new BehaviorTree("t");
        int runs = 0;
        InterruptNode interrupt = new InterruptNode(bt) { NextNode = new ActionNode(bt) { Action = () => { runs++; return TaskState.Success; } } };
        ToggleNode toggle = new ToggleNode(bt) { InterruptNode = interrupt };

        Assert.Equal(TaskState.Success, interrupt.Update());
        Assert.Equal(TaskState.Success, toggle.Update());
        Assert.True(interrupt.IsPaused);
        Assert.Equal(TaskState.Inactive, interrupt.Update());
        toggle.Update();
        Assert.Equal(TaskState.Success, interrupt.Update());
        Assert.Equal(2, runs);
    }
}
