/*
 * Wraps a check delegate and its stored argument as a leaf that turns true into Success and false
 * into Failure.
 */
namespace BehaviourTree
{
    public class ConditionNode : Node
    {
        public ConditionCheckHandler CheckFunc;
        public object args;

        public ConditionNode(BehaviorTree behaviorTree, ConditionCheckHandler checkFunc, object args)
            : base(behaviorTree)
        {
            CheckFunc = checkFunc;
            this.args = args;
        }

        public bool Check()
        {
            return CheckFunc(args);
        }

        override public TaskState Update()
        {
            // A node with no owning tree fails without calling the check.
            if (BehaviorTree == null)
            {
                return TaskState.Failure;
            }

            return Check() ? TaskState.Success: TaskState.Failure;
        }
    }
}
