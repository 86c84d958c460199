using System.Collections.Generic;

namespace GameLogic
{
	/// <summary>
	/// The deck of a game. The top of the deck is index 0.
	/// </summary>
	public class CardDealer
	{
		private List<Card> m_cardList = new List<Card>();
		public List<Card> CardList
		{
			get { return m_cardList; }
		}

		public int remainCount()
		{
			return m_cardList.Count;
		}

		/// <summary>
		/// Returns the cards in a random order. With onlyGetOrder the deck is left alone and the
		/// caller moves the cards itself; otherwise they go on top of the deck in that order.
		/// </summary>
		public List<Card> AddByRandomOrder(List<Card> cards, bool onlyGetOrder)
		{
			List<Card> ordered = new List<Card>(cards);
			for (int i = ordered.Count - 1; i > 0; i--) {
				int j = RandomUtil.Random(0, i);
				Card swap = ordered[i];
				ordered[i] = ordered[j];
				ordered[j] = swap;
			}

			if (!onlyGetOrder) {
				m_cardList.InsertRange(0, ordered);
			}

			return ordered;
		}
	}
}
