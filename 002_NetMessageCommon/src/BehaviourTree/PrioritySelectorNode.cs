/*
 * Selector that orders its children by ascending Priority before each update. Sorting is lazy:
 * adding a child, or a PriorityChangedEvent from any child, sets a dirty flag. Update sorts only
 * when the flag is set, then runs the base selector.
 */
using System.Collections.Generic;
using System.Linq;

namespace BehaviourTree
{
	/// <summary>
	/// 带优先级判断的选择器
	/// </summary>
	public class PrioritySelectorNode : SelectorNode
	{
		public PrioritySelectorNode(BehaviorTree behaviorTree)
			: base(behaviorTree)
		{
		}

		bool needToReSort;

		void Sort()
		{
			if (!needToReSort)
			{
				return;
			}

			needToReSort = false;

			// Lower Priority comes first. Example: priorities 5, 1, 3 run as 1, 3, 5. List.Sort is
			// not stable, so children with equal priority may swap places.
			childrenNodes.Sort((a, b) => (a.Priority < b.Priority) ? -1 : (a.Priority == b.Priority) ? 0 : 1);
		}

		override public void AddNode(Node node)
		{
			lock (locker)
			{
				if (!childrenNodes.Contains(node))
				{
					childrenNodes.Add(node);
				}

				SetParentNode(node, this);

				needToReSort = true;

				// Unsubscribing first keeps a re-added node from holding two handlers.
				node.PriorityChangedEvent -= node_PriorityChangedEvent;
				node.PriorityChangedEvent += node_PriorityChangedEvent;
			}
		}

		override public void RemoveNode(Node node)
		{
			lock (locker)
			{
				if (childrenNodes.Contains(node))
				{
					childrenNodes.Remove(node);
				}

				SetParentNode(node, null);

				node.PriorityChangedEvent -= node_PriorityChangedEvent;
			}
		}

		void node_PriorityChangedEvent(Node obj)
		{
			needToReSort = true;
		}

		override public TaskState Update()
		{
			lock (locker)
			{
				Sort();

				return base.Update();
			}
		}
	}
}
