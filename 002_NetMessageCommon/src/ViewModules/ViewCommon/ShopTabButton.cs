/*
 * Shop tab button. The shop id in `Data` selects a shop row, whose normal and selected icons are
 * loaded. Exactly one of the two images is shown, depending on the selected flag.
 */
using GameLogic;
using LocalModels;
using LocalModels.Bean;
using NetMessageCommon;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.AI;

namespace ViewModules.ViewCommon
{
    class ShopTabButton : RepeatViewItem
    {
        GameObject m_UnSelectImg;
        GameObject m_SelectImg;

        bool m_isSelected;

        bool m_needRecommend;
        GameObject m_recommend;

        /// <summary>
        /// All three children are required. Unlike `ShopItemPanel`, the recommend marker is looked
        /// up with the indexer, so its absence throws.
        /// </summary>
        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_UnSelectImg = allGameObjects["PG_Normal_btn"];
            m_SelectImg = allGameObjects["PG_Selected_btn"];
            m_recommend = allGameObjects["PG_Prompt_ShopTabButton"];
        }

        protected override void OnRefresh()
        {
            // Unboxes `Data` as an int. A null value or another type throws.
            int shopId = (int)Data;

            Shop_Shop shopItem = LocalModelManager.Instance.GetShop_ShopModelInstance().GetElementById(shopId);



            Sprite sNormal = (Sprite)ResourcesManager.Load(
                "UI/Shop/" + shopItem.IconId_UnSelect, typeof(Sprite));

            Sprite sSelected = (Sprite)ResourcesManager.Load(
                "UI/Shop/" + shopItem.IconId_Select, typeof(Sprite));

            m_UnSelectImg.GetComponent<Image>().sprite = sNormal;
            m_SelectImg.GetComponent<Image>().sprite = sSelected;

            if (m_isSelected)
            {
                m_UnSelectImg.SetActive(false);
                m_SelectImg.SetActive(true);
            }
            else
            {
                m_UnSelectImg.SetActive(true);
                m_SelectImg.SetActive(false);
            }

            if (m_recommend)
            {
                m_recommend.SetActive(m_needRecommend);
            }
        }

        /// <summary>
        /// Refreshes immediately, unlike setters that only store a flag.
        /// </summary>
        public void setButtonSelectStatus(bool stat)
        {
            m_isSelected = stat;

            this.Refresh();
        }


        protected override void OnSetData(object data)
        {
        }

        /// <summary>
        /// Applies the flag at once. `OnRefresh` applies it again.
        /// </summary>
        public void SetRecommend(bool recommend)
        {
            m_needRecommend = recommend;
            if (m_recommend)
            {
                m_recommend.SetActive(m_needRecommend);
            }
        }
    }
}
