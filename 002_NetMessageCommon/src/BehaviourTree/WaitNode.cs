/*
 * Delays another node. A Stopwatch starts on the first update and stops and restarts with pause
 * and resume. Before WaitTime seconds have passed it reports Running. After that it restarts the
 * timer and returns NextNode's result for that update.
 */
using System.Diagnostics;

namespace BehaviourTree
{
	/// <summary>
	/// 等待N秒节点，等待时返回Running，结束返回NextNode状态。
	/// </summary>
	public class WaitNode : Node
	{
		Stopwatch stopwatch;

		Node nextNode;

		public WaitNode(BehaviorTree behaviorTree)
			: base(behaviorTree)
		{
		}

		public Node NextNode
		{
			get { return nextNode; }
			set
			{
				if (nextNode != value)
				{
					nextNode = value;

					SetParentNode(nextNode, this);
				}
			}
		}

		float waitTime;

		public float WaitTime
		{
			get { return waitTime; }
			set { waitTime = value; }
		}

		override protected void OnStart()
		{
			base.OnStart();

			// The stopwatch is created lazily and kept for reuse.
			if (stopwatch == null)
			{
				stopwatch = new Stopwatch();
			}
			stopwatch.Start();
		}

		override protected void OnPasue()
		{
			base.OnPasue();

			stopwatch.Stop();
		}

		override protected void OnResume()
		{
			base.OnResume();

			stopwatch.Start();
		}

		float ElaspedSeconds
		{
			get { return stopwatch.ElapsedMilliseconds / 1000f; }
		}

		override protected TaskState OnUpdate()
		{
			// Example: WaitTime 2 with 2500 ms elapsed gives 2.5 > 2, so NextNode runs and the
			// wait starts again from zero.
			if (ElaspedSeconds > WaitTime)
			{
				// Stop, Reset and Start together restart the count, so each wait period is
				// measured from this update.
				stopwatch.Stop();
				stopwatch.Reset();
				stopwatch.Start();

				return NextNode.Update();
			}
			else
			{
				return TaskState.Running;
			}
		}
	}
}
