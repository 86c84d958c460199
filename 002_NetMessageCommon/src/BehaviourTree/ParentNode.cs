/*
 * Base for composite nodes. It keeps an ordered child list with no duplicates, guarded by one lock
 * shared by Add, Remove and Update, and it sets or clears each child's parent link.
 */
using System.Collections.Generic;

namespace BehaviourTree
{
	/// <summary>
	/// 包含多个子节点的Parent节点
	/// </summary>
	abstract public class ParentNode : Node
	{
		protected readonly object locker = new object();

		protected List<Node> childrenNodes = new List<Node>();

		public ParentNode(BehaviorTree behaviorTree)
			: base(behaviorTree)
		{
		}


		virtual public void AddNode(Node node)
		{
			lock (locker)
			{
				if (!childrenNodes.Contains(node))
				{
					childrenNodes.Add(node);
				}

				// The parent link is reassigned even if the node was already a child.
				SetParentNode(node, this);
			}
		}

		virtual public void RemoveNode(Node node)
		{
			lock (locker)
			{
				if (childrenNodes.Contains(node))
				{
					childrenNodes.Remove(node);
				}

				SetParentNode(node, null);
			}
		}

		override public TaskState Update()
		{
			lock (locker)
			{
				// Default walk in list order: Inactive children are skipped, and the first Success
				// makes this node report Running. Failure and Running children fall through to the
				// next child. With no Success, including an empty list, the result is Failure.
				for (int i = 0, cnt = childrenNodes.Count; i < cnt; i++)
				{
					var child = childrenNodes[i];

					var childStatus = child.Update();

					if (childStatus == TaskState.Inactive)
					{
						continue;
					}

					if (childStatus == TaskState.Success)
					{
						return TaskState.Running;
					}
				}
			}

			return TaskState.Failure;
		}
	}
}
