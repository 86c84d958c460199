/*
 * Returns the first child result that is not Failure, whether Running, Success or Inactive, and
 * stops there. It reports Failure when every child fails or the list is empty.
 */
namespace BehaviourTree
{
	/// <summary>
	/// 行为树选择节点, 依次执行Child节点，直到返回Running或者Success
	/// </summary>
	public class SelectorNode : ParentNode
	{
		public SelectorNode(BehaviorTree behaviorTree)
			: base(behaviorTree)
		{
		}

		override public TaskState Update()
		{
			lock (locker)
			{
				for (int i = 0, cnt = childrenNodes.Count; i < cnt; i++)
				{
					var child = childrenNodes[i];

					var childStatus = child.Update();

					if (childStatus == TaskState.Failure)
					{
						continue;
					}

					return childStatus;
				}

				return TaskState.Failure;
			}
		}
	}
}
