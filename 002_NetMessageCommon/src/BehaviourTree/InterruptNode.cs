/*
 * Pauses itself through a switch. Setting Switcher also sets IsPaused, so while the switch is on,
 * the static Node.Update returns Inactive for this node. While it is off, an update forwards to
 * NextNode, or reports Success when none is set.
 */
namespace BehaviourTree
{
	/// <summary>
	/// 打断指定节点，用InterruptNode行为树状态开关控制节点是否被打断。
	/// </summary>
	public class InterruptNode : Node
	{
		/// <summary>
		/// 行为树状态开关
		/// </summary>
		bool switcher;

		Node nextNode;

		public InterruptNode(BehaviorTree behaviorTree)
			: base(behaviorTree)
		{
		}

		/// <summary>
		/// 此处设置的状态同步于行为树IsPaused状态
		/// </summary>
		public bool Switcher
		{
			get { return switcher; }
			set
			{
				// Only a real change is passed on to IsPaused.
				if (switcher != value)
				{
					switcher = value;
					IsPaused = switcher;
				}
			}
		}

		public Node NextNode
		{
			get { return nextNode; }
			set { nextNode = value; }
		}

		public void Toggle()
		{
			Switcher = !Switcher;
		}

		override protected TaskState OnUpdate()
		{
			if (nextNode != null)
			{
				return nextNode.Update();
			}

			return TaskState.Success;
		}
	}
}
