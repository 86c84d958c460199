using System.Collections.Generic;

namespace BehaviourTree
{
	/// <summary>
	/// 顺序节点
	/// </summary>
	public class SequenceNode : ParentNode
	{
		protected readonly List<ConditionNode> conditionNodes = new List<ConditionNode>();

		public SequenceNode(BehaviorTree behaviorTree)
			: base(behaviorTree)
		{
		}

		virtual public void AddCondNode(ConditionNode node)
		{
			lock (locker)
			{
				if (!conditionNodes.Contains(node))
				{
					conditionNodes.Add(node);
				}

				SetParentNode(node, this);
			}
		}

		virtual public void RemoveCondNode(Node node)
		{
			lock (locker)
			{
				var condNode = node as ConditionNode;

				if (condNode != null && conditionNodes.Contains(condNode))
				{
					conditionNodes.Remove(condNode);
				}

				SetParentNode(node, null);
			}
		}

		/// <summary>
		/// Conditions are checked in order; Inactive ones are skipped and the first other result
		/// decides; with no conditions, the result is Running.
		/// </summary>
		virtual protected TaskState OnConditionNodesUpdate()
		{
			for (int i = 0, cnt = conditionNodes.Count; i < cnt; i++)
			{
				var node = conditionNodes[i];

				var status = node.Update();

				//条件节点返回Failure时不继续Sequence
				if (status == TaskState.Inactive)
				{
					continue;
				}

				return status;
			}

			return TaskState.Running;
		}

		virtual protected TaskState OnChildrenNodesUpdate()
		{
			for (int i = 0, cnt = childrenNodes.Count; i < cnt; i++)
			{
				var child = childrenNodes[i];

				var status = child.Update();

				// Inactive and Success go on to the next child, so the sequence reports Running even
				// after all children succeed; a Running child is waited for; Failure stops it.
				switch (status)
				{
					case TaskState.Inactive:
					case TaskState.Success:
						continue;
					case TaskState.Running:
						//这里，只有当子节点遇到强制暂停才跳过，否则也报告Sequence Running
						return TaskState.Running;
				}

				if (status == TaskState.Failure)
				{
					return TaskState.Failure;
				}
			}

			return TaskState.Running;
		}

		override public TaskState Update()
		{
			lock (locker)
			{
				//先进行条件节点Udpate
				var condStatus = OnConditionNodesUpdate();

				//只有条件节点返回Success时才继续执行子节点
				if (condStatus == TaskState.Success || conditionNodes.Count == 0)
				{
					condStatus = OnChildrenNodesUpdate();
				}

				return condStatus;
			}
		}
	}
}
