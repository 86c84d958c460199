using System.Collections.Generic;

namespace GameLogic
{
	/// <summary>
	/// Maps the transfer ids that messages carry to the game's card objects: one card per id,
	/// made at its first look-up.
	/// </summary>
	public class CardTransfer
	{
		private Dictionary<int, Card> m_cards = new Dictionary<int, Card>();

		public Card TransferId2Card(int transferId)
		{
			Card card;
			if (!m_cards.TryGetValue(transferId, out card)) {
				card = new Card();
				card.TransferId = transferId;
				m_cards.Add(transferId, card);
			}
			return card;
		}
	}
}
