using LocalModels.Bean;
using NetMessageCommon;

namespace GameLogic
{
	/// <summary>
	/// One card of a game: its template (a changeable copy of the table row), its transfer id in
	/// messages, the action flags it allows and whether it has acted.
	/// </summary>
	public class Card
	{
		private int m_templateId = -1;
		// Setting the template id makes a fresh copy of that row; -1 (a masked card) gives an empty one.
		public int TemplateId
		{
			get { return m_templateId; }
			set {
				m_templateId = value;
				m_template = new DynamicCardTemplate(LocalModels.LocalModelManager.Instance.GetCard_CardModelInstance().GetElementById(value));
			}
		}

		private DynamicCardTemplate m_template = new DynamicCardTemplate(null);
		public DynamicCardTemplate Template
		{
			get { return m_template; }
		}

		private int m_transferId;
		public int TransferId
		{
			get { return m_transferId; }
			set { m_transferId = value; }
		}

		private int m_canActionTypes;
		// ActionType bit flags.
		public int CanActionTypes
		{
			get { return m_canActionTypes; }
			set { m_canActionTypes = value; }
		}

		private bool m_done;
		public bool Done
		{
			get { return m_done; }
			set { m_done = value; }
		}

		public Strategy_Strategy StrategyTemplate
		{
			get { return LocalModels.LocalModelManager.Instance.GetStrategy_StrategyModelInstance().GetElementById(Template.StrategyId); }
		}

		public bool HasStrategy()
		{
			return Template.StrategyId > 0;
		}

		// The card's name and attack in its camp's rich-text colour.
		public string ToStringWithColor()
		{
			return "<color=" + GetColorString(Template.Camp) + ">" + Template.Name + " " + Template.ATK + "</color>";
		}

		internal static string GetColorString(int campType)
		{
			switch ((CampType)campType) {
			case CampType.Wei:
				return "#3b6fd6";
			case CampType.Shu:
				return "#3aa04a";
			case CampType.Wu:
				return "#d23b32";
			case CampType.Han:
				return "#d6a22b";
			}
			return "#ffffff";
		}

		public bool IsStrategyType(StrategyType strategyType)
		{
			return Template.StrategyId == (int)strategyType;
		}
	}
}
