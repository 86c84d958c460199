namespace GameLogic
{
	/// <summary>
	/// A player's turn countdown in seconds, set from the server and run down locally. PlayCounter
	/// names the countdown, so a time-out can be matched to the one the server started.
	/// </summary>
	public class CountdownTimer
	{
		private double m_timeSetting;
		public double TimeSetting
		{
			get { return m_timeSetting; }
		}

		private double m_remainTime;
		public double RemainTime
		{
			get { return m_remainTime; }
		}

		private bool m_isRunning;
		public bool IsRunning
		{
			get { return m_isRunning; }
		}

		private int m_playCounter;
		public int PlayCounter
		{
			get { return m_playCounter; }
		}

		public void SyncFromServer(NetMessageCommon.GCSyncCountdownTime msg)
		{
			m_timeSetting = msg.timeSetting;
			m_remainTime = msg.remainTime;
			m_isRunning = msg.isRunning;
			m_playCounter = msg.playCounter;
		}

		// Runs the time down while running; it may go below zero on the frame it expires.
		public void Update(float deltaTime)
		{
			if (m_isRunning) {
				m_remainTime -= deltaTime;
			}
		}
	}
}
