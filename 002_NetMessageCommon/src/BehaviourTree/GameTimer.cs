/*
 * One shared Stopwatch clock for the process: Start must be called once, then Update once per
 * frame to refresh elapsed milliseconds and the gap since the previous Update.
 */
using System.Diagnostics;

namespace BehaviourTree
{
	public class GameTimer
	{
		static Stopwatch stopwatch = new Stopwatch();

		public static void Start()
		{
			stopwatch.Start();
		}

		static float lastTime;

		static float deltaTime;
		public static float DeltaTime
		{
			get { return deltaTime; }
		}

		public static float DeltaSeconds
		{
			get { return deltaTime / 1000f; }
		}

		static float gameElaspedTime;

		public static float GameElaspedTime
		{
			get { return gameElaspedTime; }
		}

		public static void Update()
		{
			lastTime = gameElaspedTime;

			gameElaspedTime = stopwatch.ElapsedMilliseconds;

			// Example: if the previous Update read 1000 ms and this one reads 1016, DeltaTime is
			// 16 and DeltaSeconds is 0.016.
			deltaTime = gameElaspedTime - lastTime;
		}
	}
}
