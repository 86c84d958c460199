/// <summary>
/// 手牌显示
/// </summary>
using GameLogic;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace ViewModules.ViewCommon
{
    public class CardInHandPanel:RepeatViewItem
    {
        private GameObject m_objFront;          //卡牌头像

		private GameObject m_objAttackNum;      // 攻击力背景

        private GameObject m_objClassBoard;     // 种族背景

        private GameObject m_objPassiveSkillOrStrategyBoard;     // 被动技能或策略背景

        private GameObject m_objCostNumber;    //费用背景

        public CardInHandPanel()
        {
        }

        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_objFront = allGameObjects["PG_Front"];
            m_objAttackNum = allGameObjects["PG_AttackNum"];
            m_objClassBoard = allGameObjects["PG_ClassBoard"];
            m_objPassiveSkillOrStrategyBoard = allGameObjects["PG_PassiveSkillOrStrategyBoard"];
            m_objCostNumber = allGameObjects["PG_CostNum"];
        }

        protected override void OnRefresh()
        {
            // Everything below is derived from the Card in Data and its DynamicCardTemplate, so
            // each refresh redraws the whole card.
            var card = Data as Card;
            DynamicCardTemplate dynamicCardTemplate = card.Template;

            //设置头像
            var tpFrameInfoFace = Singleton<TPFrameManager>.getSingleton().GetTPFrameInfoBySourceResourceName(TPFrameName.CardInHandInUI, dynamicCardTemplate.CardInHandFaceResPathForUI.ToString() );
            // Same face lookup as the capture card, but through the CardInHandInUI frame set. The
            // sprite path is texturePath, a colon, then the face name.
            var spname = tpFrameInfoFace.texturePath + ":" + dynamicCardTemplate.CardInHandFaceResPathForUI;
            var spriteCardInHandFace = (Sprite) ResourcesManager.Load(spname, typeof (Sprite), true);
            m_objFront.GetComponent<Image>().sprite = spriteCardInHandFace;

            //设置攻击力
            var spritecardAtk = (Sprite)ResourcesManager.Load("InScene/Number/NumberInScene0:" + dynamicCardTemplate.ATK, typeof(Sprite), true);
            // The attack value picks a numbered sprite from NumberInScene0; an ATK of 3 loads
            // NumberInScene0:3.
            m_objAttackNum.GetComponent<Image>().sprite = spritecardAtk;

            //设置种族
            if (dynamicCardTemplate.Class == 2)
            {
                // Only class 2 gets a board, loaded directly through Resources.Load. The sprite is
                // set before the object's visibility is decided.
                var pSprite = (Sprite)Resources.Load("InScene/ClassBoard/King", typeof(Sprite));
                m_objClassBoard.GetComponent<Image>().sprite = pSprite;
            }

            // Any class other than 2 hides the board.
            m_objClassBoard.SetActive( dynamicCardTemplate.Class == 2 );


            // A passive skill id above zero takes precedence over a strategy id. When neither is
            // above zero, spname is emptied so the board gets hidden.
            TPFrameInfo tpFrameInfoSkillBoard; 
            //设置被动技能
			if (dynamicCardTemplate.PassiveSkillId > 0)
            {
                tpFrameInfoSkillBoard = Singleton<TPFrameManager>.getSingleton().GetTPFrameInfoBySourceResourceName(TPFrameName.PassiveSkillBoardInScene, card.Template.PassiveSkillId.ToString());
                spname = tpFrameInfoSkillBoard.texturePath + ":" + card.Template.PassiveSkillId;
            }
            else if (dynamicCardTemplate.StrategyId > 0)
            {
                tpFrameInfoSkillBoard = Singleton<TPFrameManager>.getSingleton().GetTPFrameInfoBySourceResourceName(TPFrameName.StrategyBoardInScene, card.Template.StrategyId.ToString());
                if (tpFrameInfoSkillBoard != null)
                {
                    spname = tpFrameInfoSkillBoard.texturePath + ":" +  card.Template.StrategyId;
                }
            }
            else
            {
                spname = string.Empty;
            }

            // An empty path hides the board. Otherwise the board is shown and given the chosen
            // sprite.
            if(string.IsNullOrEmpty(spname))
            {
                m_objPassiveSkillOrStrategyBoard.SetActive(false);
            }
            else
            {
                m_objPassiveSkillOrStrategyBoard.SetActive(true);
                var spritecard = (Sprite)ResourcesManager.Load(spname, typeof(Sprite), true);
                m_objPassiveSkillOrStrategyBoard.GetComponent<Image>().sprite = spritecard;

            }


            //设置费用
            int cost=-1;

            // Only strategy cards show a cost, read as StrategyCost from the strategy table by
            // StrategyId; a cost of 2 loads NumberInScene0:2. Other cards hide the cost object.
            if (card.Template.StrategyId > 0)
            {
                LocalModels.Bean.Strategy_Strategy strategy  = LocalModels.LocalModelManager.Instance.GetStrategy_StrategyModelInstance().GetElementById(card.Template.StrategyId);

                cost = strategy.StrategyCost;

                m_objCostNumber.SetActive(true);

                var pSprite = (Sprite)ResourcesManager.Load("InScene/Number/NumberInScene0:" + cost, typeof(Sprite), true);
				m_objCostNumber.GetComponent<Image>().sprite = pSprite;
            }
            else
            {
                m_objCostNumber.SetActive(false);
            }
            
        }

        /// <summary>
        /// Empty because all fields are read from Data in OnRefresh.
        /// </summary>
        protected override void OnSetData(object data)
        {

        }
    }
}
