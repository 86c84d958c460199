/*
 * Updates every child once per tick in list order under the shared lock. It ignores their results
 * and always reports Running, so it never finishes.
 */
namespace BehaviourTree
{
	/// <summary>
	/// 并行节点
	/// </summary>
	public class ParallelNode : ParentNode
	{
		public ParallelNode(BehaviorTree behaviorTree)
			: base(behaviorTree)
		{
		}

		/// <summary>
		/// 依次更新所有子节点，始终返回Running
		/// </summary>
		override public TaskState Update()
		{
			lock (locker)
			{
				for (int i = 0, cnt = childrenNodes.Count; i < cnt; i++)
				{
					childrenNodes[i].Update();
				}
				return TaskState.Running;
			}
		}
	}
}
