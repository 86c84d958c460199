/*
 * Top node of a tree. It forwards each update to one directly attached node and reports Success
 * when none is attached. It logs the tree's Name to the console when its life cycle starts and
 * ends.
 */
namespace BehaviourTree
{
	/// <summary>
	/// 行为树唯一的根节点
	/// </summary>
	public class RootNode : Node
	{
		Node directeNode;

		public RootNode(BehaviorTree behaviorTree)
			: base(behaviorTree)
		{
		}

		public Node DirecteNode
		{
			get { return directeNode; }
			set
			{
				if (directeNode != value)
				{
					directeNode = value;

					// Attaching a node also makes this root its parent.
					SetParentNode(directeNode, this);
				}
			}
		}

		override protected TaskState OnUpdate()
		{
			if (directeNode == null)
			{
				return TaskState.Success;
			}

			return directeNode.Update();
		}

		override protected void OnStart()
		{
			// Sets isStart directly rather than calling base.OnStart, which does the same thing.
			isStart = true;

			System.Console.WriteLine(string.Format("BT:{0}, Started", BehaviorTree.Name));
		}

		override protected void OnEnd()
		{
			base.OnEnd();

			System.Console.WriteLine(string.Format("BT:{0}, Ended", BehaviorTree.Name));
		}
	}
}
