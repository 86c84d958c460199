using LocalModels.Bean;

namespace GameLogic
{
	/// <summary>
	/// A card's own copy of its Card_Card row; values such as ATK change during a game without
	/// touching the table. Made from no row (masked card), every value stays at its default.
	/// </summary>
	public class DynamicCardTemplate
	{
		public DynamicCardTemplate(Card_Card cardTemplate)
		{
			if (cardTemplate == null) {
				return;
			}

			Name = cardTemplate.Name;
			Camp = cardTemplate.Camp;
			Class = (int)cardTemplate.Class;
			Sex = cardTemplate.Sex;
			ATK = cardTemplate.ATK;
			AttackCost = cardTemplate.AttackCost;
			RecuritCost = cardTemplate.RecuritCost;
			PassiveSkillId = cardTemplate.PassiveSkillId;
			StrategyId = cardTemplate.StrategyId;
			PrivateCard = cardTemplate.PrivateCard;
			FangShouSound = cardTemplate.FangShouSound;
			CardInHandFaceResPathForUI = cardTemplate.CardInHandFaceResPathForUI;
			CardDetailInHandFaceResPathForUI = cardTemplate.CardDetailInHandFaceResPathForUI;
		}

		public string Name { get; private set; }
		public int Camp { get; private set; }
		public int Class { get; private set; }
		public int Sex { get; private set; }
		public int ATK { get; set; }
		public int AttackCost { get; private set; }
		public int RecuritCost { get; private set; }
		public int PassiveSkillId { get; private set; }
		public int StrategyId { get; private set; }
		public bool PrivateCard { get; private set; }
		public string FangShouSound { get; private set; }
		public string CardInHandFaceResPathForUI { get; private set; }
		public string CardDetailInHandFaceResPathForUI { get; private set; }
	}
}
