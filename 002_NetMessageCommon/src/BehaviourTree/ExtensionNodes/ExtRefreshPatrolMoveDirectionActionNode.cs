/*
 * An action node whose action writes true to the blackboard key isRefreshMoveDirection and reports
 * Running every time it runs.
 */
namespace BehaviourTree.ExtensionNodes
{
    public class ExtRefreshPatrolMoveDirectionActionNode : ActionNode
    {
        public ExtRefreshPatrolMoveDirectionActionNode(BehaviorTree behaviorTree)
            : base(behaviorTree)
        {
            Action = () =>
            {
                AddBBData("isRefreshMoveDirection", true);
                return TaskState.Running;
            };
        }
    }
}
