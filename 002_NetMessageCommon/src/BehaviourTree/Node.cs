/*
 * Base class of every behaviour-tree node: it holds the owning tree, a parent link, a priority and
 * a pause flag. Its static Update runs the life cycle: Inactive when the node is null, detached or
 * paused, then OnStart on the first run, then OnUpdate, and OnEnd when the result is Success or
 * Failure. Subclasses either override the protected hooks and go through that method via the
 * instance Update, or override Update itself and skip it. Priority changes raise
 * PriorityChangedEvent, which the priority composites use to mark their lists for re-sorting. The
 * blackboard helpers forward to the owning tree's Blackboard.
 */
using System;

namespace BehaviourTree
{
    /// <summary>
	/// 行为树各节点需继承于Node
	/// </summary>
	abstract public class Node
	{
		/// <summary>
		/// 更新指定节点，返回节点状态
		/// </summary>
		public static TaskState Update(Node node)
		{
			if (node == null || node.behaviorTree == null || node.isPasued)
			{
				return TaskState.Inactive;
			}

			// isStart is set by the base OnStart and nothing in this class clears it, so OnStart
			// runs once per node even after OnEnd has run.
			if (!node.isStart)
			{
				node.OnStart();
			}

			TaskState v = node.OnUpdate();

			// Running and Inactive results leave the node open, so OnEnd is not called for them.
			if (v == TaskState.Success || v == TaskState.Failure)
			{
				node.OnEnd();
			}

			return v;
		}


		BehaviorTree behaviorTree;

		public BehaviorTree BehaviorTree
		{
			get { return behaviorTree; }
		}


		/// <summary>
		/// 本节点Start是否已执行过，OnStart调用时置true
		/// </summary>
		protected bool isStart;

		Node parentNode;

		protected static void SetParentNode(Node node, Node parent)
		{
			node.parentNode = parent;
		}

		public Node ParanNode
		{
			get { return parentNode; }
		}


		public Node(BehaviorTree behaviorTree)
		{
			this.behaviorTree = behaviorTree;
		}

		int priority;

		public int Priority
		{
			get { return priority; }
			set
			{
				// The event fires only when the value actually changes.
				if (priority != value)
				{
					priority = value;

					if (PriorityChangedEvent != null)
					{
						PriorityChangedEvent(this);
					}
				}
			}
		}

		/// <summary>
		/// 优先级改变事件
		/// </summary>
		public event Action<Node> PriorityChangedEvent;


		/// <summary>
		/// 本节点强制暂停状态。
		/// </summary>
		public bool IsPaused
		{
			get { return isPasued; }
			set
			{
				// Each hook fires once per real transition, so setting the same value twice calls
				// neither.
				if (isPasued != value)
				{
					isPasued = value;

					if (isPasued)
					{
						OnPasue();
					}
					else
					{
						OnResume();
					}
				}
			}
		}

		protected bool isPasued = false;

		virtual protected void OnStart()
		{
			isStart = true;
		}

		virtual protected void OnEnd()
		{
		}

		virtual protected void OnPasue()
		{
		}

		virtual protected void OnResume()
		{
		}

		virtual protected TaskState OnUpdate()
		{
			if (IsPaused)
			{
				return TaskState.Inactive;
			}

			return TaskState.Running;
		}

		virtual public TaskState Update()
		{
			return Update(this);
		}

		public object GetBBData(string name)
		{
			return behaviorTree.Blackboard.GetData(name);
		}

		public T GetBBData<T>(string name)
		{
			return behaviorTree.Blackboard.GetData<T>(name);
		}

		public void AddBBData(string name, object value)
		{
			behaviorTree.Blackboard.AddData(name, value);
		}
	}
}
