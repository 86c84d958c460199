/*
 * Stage button for a hall room list. The `gameConfigId` in `Data` selects a room config row, whose
 * picture paths give the cleared and not-cleared sprites. Two stored flags then decide which
 * image, frame and mark are visible.
 */
using GameLogic;
using LocalModels;
using LocalModels.Bean;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.AI;
using NetMessageCommon;
namespace ViewModules.ViewCommon
{
    public class StageRoomButton : RepeatViewItem
    {

        private GameObject m_Stage_Cleared;
        private GameObject m_Stage_NotClear;
        private GameObject m_NextStageFrame;
        private GameObject m_ClearedMark;
        private bool m_cleared;
        private bool m_nextCanEnter;

        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_Stage_Cleared = allGameObjects["PG_Stage_Cleared"];
            m_Stage_NotClear = allGameObjects["PG_Stage_NotClear"];
            m_NextStageFrame = allGameObjects["PG_NextStageFrame"];
            m_ClearedMark = allGameObjects["PG_ClearedMark"];
        }

        /// <summary>
        /// Data must be a `GameConfigRunTimeInfo`, or the cast throws.
        /// </summary>
        protected override void OnRefresh()
        {
            GameConfigRunTimeInfo info = (GameConfigRunTimeInfo)Data;
            HallRoomConfig_HallRoomConfig modelItem = LocalModelManager.Instance.GetHallRoomConfig_HallRoomConfigModelInstance().GetElementById(info.gameConfigId);

            GameConfig_GameConfig modelGameConfig = GameUtil.GetGameConfigTemplate(info.gameConfigId);

            Sprite sStageClear = (Sprite)ResourcesManager.Load(
                modelItem.ShowPicture, typeof(Sprite));

            Sprite sStageNotClear = (Sprite)ResourcesManager.Load(
                modelItem.ShowPictureDisable, typeof(Sprite));


            m_Stage_Cleared.GetComponent<Image>().sprite = sStageClear;
            m_Stage_NotClear.GetComponent<Image>().sprite = sStageNotClear;


            if (m_cleared)
            {
                m_Stage_Cleared.SetActive(true);
                m_Stage_NotClear.SetActive(false);
            }
            else
            {
                m_Stage_Cleared.SetActive(false);
                m_Stage_NotClear.SetActive(true);
            }

            //是下一个可以进入的关卡
            if (m_nextCanEnter)
            {
                m_NextStageFrame.SetActive(true);
            }
            else
            {
                m_NextStageFrame.SetActive(false);
            }



            // Worked example: cleared true and next true shows the cleared image and the frame,
            // but no mark. Cleared true and next false shows the mark. Cleared false and next true
            // shows the not-cleared image with the frame.
            if (m_cleared && !m_nextCanEnter)
            {
                m_ClearedMark.SetActive(true);
            }
            else
            {
                m_ClearedMark.SetActive(false);
            }


        }

        /// <summary>
        /// This setter and `setNextCanEnter` only store a flag. It takes effect at the next
        /// `Refresh` or `SetData`.
        /// </summary>
        public void setStageStatus(bool cleared)
        {
            m_cleared = cleared;
        }


        public void setNextCanEnter(bool canEnter)
        {
            m_nextCanEnter = canEnter;
        }


        protected override void OnSetData(object data)
        {
        }
    }
}
