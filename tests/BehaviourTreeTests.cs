using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using BehaviourTree;
using Xunit;

public class BehaviourTreeTests
{
    // ---- Job: the README's example, a tree of composite (selector, sequence with a condition), decorator (wait)
    // and action nodes under a root, run step by step

    [Fact]
    public void ReadmeExample_PatrolsAfterItsWait_ThenAttacksOnceAnEnemyIsInSight()
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            BehaviorTree tree = new BehaviorTree("guard");
            RootNode root = new RootNode(tree);
            SelectorNode selector = new SelectorNode(tree);
            root.DirecteNode = selector;

            SequenceNode attack = new SequenceNode(tree);
            attack.AddCondNode(new ConditionNode(tree, name => tree.Blackboard.GetData<bool>((string)name), "enemyInSight"));
            attack.AddNode(new ActionNode(tree) { Action = () => { Console.WriteLine("attack"); return TaskState.Success; } });
            selector.AddNode(attack);

            WaitNode patrol = new WaitNode(tree) { WaitTime = 0.1f };
            patrol.NextNode = new ActionNode(tree) { Action = () => { Console.WriteLine("patrol"); return TaskState.Success; } };
            selector.AddNode(patrol);

            Console.WriteLine(root.Update());
            Thread.Sleep(150);
            Console.WriteLine(root.Update());
            tree.Blackboard.AddData("enemyInSight", true);
            Console.WriteLine(root.Update());
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Equal(new[] { "BT:guard, Started", "Running", "patrol", "BT:guard, Ended", "Success", "attack", "Running" },
            output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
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
    public void Sequence_StopsAtAFailingChild_WaitsForARunningOne_AndRunsItsChildrenWithoutAConditionNode()
    {
        BehaviorTree bt = new BehaviorTree("s");
        SequenceNode seq = new SequenceNode(bt);
        seq.AddCondNode(new ConditionNode(bt, args => true, null));
        int after = 0;
        seq.AddNode(new ActionNode(bt) { Action = () => TaskState.Failure });
        seq.AddNode(new ActionNode(bt) { Action = () => { after++; return TaskState.Success; } });
        Assert.Equal(TaskState.Failure, seq.Update());
        Assert.Equal(0, after);

        // No condition nodes: the sequence runs its children.
        SequenceNode bare = new SequenceNode(bt);
        bare.AddNode(new ActionNode(bt) { Action = () => { after++; return TaskState.Success; } });
        Assert.Equal(TaskState.Running, bare.Update());
        Assert.Equal(1, after);

        // A running child is waited for: the children after it don't run on that tick.
        SequenceNode waiting = new SequenceNode(bt);
        waiting.AddNode(new ActionNode(bt) { Action = () => TaskState.Running });
        waiting.AddNode(new ActionNode(bt) { Action = () => { after++; return TaskState.Success; } });
        Assert.Equal(TaskState.Running, waiting.Update());
        Assert.Equal(1, after);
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
