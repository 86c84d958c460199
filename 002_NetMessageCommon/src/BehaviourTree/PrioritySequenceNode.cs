/*
 * Sequence whose condition list and child list are each kept in ascending Priority order, with
 * separate dirty flags. Adding a node, or a PriorityChangedEvent from a node already added, marks
 * the matching list. That list is sorted at the start of its update phase, inside
 * SequenceNode.Update's lock.
 */
using System.Collections.Generic;
using System.Linq;

namespace BehaviourTree
{
	/// <summary>
	/// 带优先级判断的Sequencer
	/// </summary>
	public class PrioritySequenceNode : SequenceNode
	{
		public PrioritySequenceNode(BehaviorTree behaviorTree)
			: base(behaviorTree)
		{
		}


		#region 条件排序

		/// <summary>
		/// 当优先级发生变化时才重新排序。
		/// </summary>
		bool condNodeNeedToReSort;

		void CondNodeSort()
		{
			if (!condNodeNeedToReSort)
			{
				return;
			}

			condNodeNeedToReSort = false;

			// Example: conditions with priorities 2, 0, 1 are checked in the order 0, 1, 2. Ties
			// have no guaranteed order because List.Sort is not stable.
			conditionNodes.Sort((a, b) => (a.Priority < b.Priority) ? -1 : (a.Priority == b.Priority) ? 0 : 1);
		}

		bool childrenNodeNeedToReSort;

		void ChildrenNodeSort()
		{
			if (!childrenNodeNeedToReSort)
			{
				return;
			}

			childrenNodeNeedToReSort = false;

			childrenNodes.Sort((a, b) => (a.Priority < b.Priority) ? -1 : (a.Priority == b.Priority) ? 0 : 1);
		}

		override public void AddCondNode(ConditionNode node)
		{
			lock (locker)
			{
				// base.AddCondNode takes the same lock again; C# locks are re-entrant on one
				// thread, so this does not deadlock.
				base.AddCondNode(node);

				condNodeNeedToReSort = true;

				// The unsubscribe-then-subscribe pair keeps exactly one handler on a node that is
				// added more than once.
				node.PriorityChangedEvent -= condNode_PriorityChangedEvent;
				node.PriorityChangedEvent += condNode_PriorityChangedEvent;
			}
		}

		override public void RemoveCondNode(Node node)
		{
			lock (locker)
			{
				base.RemoveCondNode(node);

				// Removal leaves the order of the remaining nodes sorted, so no re-sort flag is
				// set.
				node.PriorityChangedEvent -= condNode_PriorityChangedEvent;
			}
		}

		void condNode_PriorityChangedEvent(Node obj)
		{
			condNodeNeedToReSort = true;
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

				childrenNodeNeedToReSort = true;

				// Same single-handler guard as for condition nodes, but tied to the child-list
				// flag.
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
			childrenNodeNeedToReSort = true;
		}

		override protected TaskState OnConditionNodesUpdate()
		{
			// Sorting here means the base loop meets conditions lowest Priority first.
			CondNodeSort();

			return base.OnConditionNodesUpdate();
		}

		override protected TaskState OnChildrenNodesUpdate()
		{
			// Sorting here means the base loop updates children lowest Priority first.
			ChildrenNodeSort();

			return base.OnChildrenNodesUpdate();
		}
		#endregion
	}
}
