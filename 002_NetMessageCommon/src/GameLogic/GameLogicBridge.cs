using NetMessageCommon;

namespace GameLogic
{
	/// <summary>
	/// Where Game's rules tell the table's clients of a change (S2C). In the client the server
	/// sends these messages itself, so here they do nothing; a server overrides them to send.
	/// </summary>
	public class GameLogicBridge
	{
		public virtual void CurTargetPlayerS2C(int targetPlayerSeatIndex)
		{
		}

		public virtual void GCSyncCardsInfoS2C(int seatIndex, CardPositionType position, bool hideTemplateId)
		{
		}
	}
}
