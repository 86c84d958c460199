/// <summary>
/// 战场抓牌用卡牌界面
/// </summary>
using GameLogic;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace ViewModules.ViewCommon
{
    public class CardInCapturePanel : RepeatViewItem
    {
        /// <summary>
        /// Image object PG_Front that receives the card face sprite.
        /// </summary>
        private GameObject m_objFront;

        public CardInCapturePanel()
        {
        }

        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_objFront = allGameObjects["PG_Front"];
        }

        protected override void OnRefresh()
        {
            // The card comes from Data, and its template names the face resource. The sprite is
            // found through the CardInCaptureInScene frame set by joining the frame info's
            // texturePath and the face name with a colon, so texturePath A and face B load A:B.
            var card = Data as Card;
            DynamicCardTemplate dynamicCardTemplate = card.Template;

            //设置头像
            var tpFrameInfoFace = Singleton<TPFrameManager>.getSingleton().GetTPFrameInfoBySourceResourceName(TPFrameName.CardInCaptureInScene, dynamicCardTemplate.CardInHandFaceResPathForUI.ToString());
            var spname = tpFrameInfoFace.texturePath + ":" + dynamicCardTemplate.CardInHandFaceResPathForUI;
            var spriteCardInHandFace = (Sprite) ResourcesManager.Load(spname, typeof (Sprite), true);
            m_objFront.GetComponent<Image>().sprite = spriteCardInHandFace;
        }

        /// <summary>
        /// Left empty because the card is read from Data during refresh.
        /// </summary>
        protected override void OnSetData(object data)
        {

        }
    }
}
