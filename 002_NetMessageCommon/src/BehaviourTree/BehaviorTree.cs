namespace BehaviourTree
{
	/// <summary>
	/// 行为树: the named owner its nodes are built with, holding their Blackboard. The tree runs by
	/// updating its RootNode.
	/// </summary>
	public class BehaviorTree
	{
		readonly string name;

		readonly Blackboard blackboard = new Blackboard();

		public BehaviorTree(string name)
		{
			this.name = name;
		}

		public string Name
		{
			get { return name; }
		}

		public Blackboard Blackboard
		{
			get { return blackboard; }
		}
	}
}
