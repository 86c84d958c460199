namespace BehaviourTree
{
	/// <summary>
	/// The work of an ActionNode, run on each update.
	/// </summary>
	public delegate TaskState ActionNodeHandler();

	/// <summary>
	/// The check of a ConditionNode, given the node's args.
	/// </summary>
	public delegate bool ConditionCheckHandler(object args);
}
