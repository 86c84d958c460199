/*
 * A sequence node whose condition-node step always reports Success, so its outcome rests on the
 * base sequence Update; the Update override only forwards to it.
 */
namespace BehaviourTree.ExtensionNodes
{
    /// <summary>
    /// 该节点行为为呆机，直到子节点满足条件后，返回成功
    /// <para />代替系统原始CommonAction下的WaitAction中等待时间的操作，改为等待某个条件达成。
    /// </summary>
    public class WaitCompleteActionNode : SequenceNode
    {
        public WaitCompleteActionNode(BehaviorTree behaviorTree)
            : base(behaviorTree)
        {
        }

        protected override TaskState OnConditionNodesUpdate()
        {
            return TaskState.Success;
        }

        public override TaskState Update()
        {
            return base.Update();
        }
    }
}
