namespace BehaviourTree
{
	/// <summary>
	/// 节点状态: what a node's Update reports to its parent.
	/// </summary>
	public enum TaskState
	{
		Inactive,
		Running,
		Success,
		Failure,
	}
}
