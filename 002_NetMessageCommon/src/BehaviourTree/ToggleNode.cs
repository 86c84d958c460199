/*
 * Flips the linked InterruptNode's switch each time it updates, pausing or resuming that node, and
 * then reports Success. With no link it only reports Success.
 */
namespace BehaviourTree
{
	/// <summary>
	/// 开关节点,用于改变目标节点的状态
	/// </summary>
	public class ToggleNode : Node
	{
		InterruptNode interruptNode;

		public ToggleNode(BehaviorTree behaviorTree)
			: base(behaviorTree)
		{
		}

		public InterruptNode InterruptNode
		{
			get { return interruptNode; }
			set { interruptNode = value; }
		}

		override protected TaskState OnUpdate()
		{
			if (interruptNode != null)
			{
				interruptNode.Toggle();
			}

			return TaskState.Success;
		}
	}
}
