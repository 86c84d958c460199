/*
 * Runs a delegate as a leaf node; with no delegate set it reports Success, and its own Update
 * replaces the static Node.Update life cycle.
 */
using System;

namespace BehaviourTree
{
	public class ActionNode : Node
    {
        public ActionNodeHandler Action;

        public ActionNode(BehaviorTree bt)
            : base(bt)
        {
        }

        override public TaskState Update()
        {
            if (Action != null)
            {
                return Action();
            }

            return TaskState.Success;
        }
    }
}
