/*
 * Shop shelf item. At each refresh it looks up the shelf's sale package and fills in the item
 * image, promotion badge, quantity text, one payment-type icon and the price. Both buy buttons
 * call one handler, which plays a sound and passes the index and data to a callback set through
 * `setBuyButtonClick`. An optional recommend marker follows a stored flag.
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
    class ShopItemPanel : RepeatViewItem
    {
        public delegate void OnBuyClick(int index, object data);

        GameObject m_BuyCount;
        GameObject m_ItemImg;
        GameObject m_PromotionImg;

        GameObject m_IconFood;
        GameObject m_IconBean;
        GameObject m_IconRMB;
        GameObject m_IconGold;

        GameObject m_Price;

        GameObject m_NormalBuyBtn;
        GameObject m_BeanBuyBtn;
        bool m_needRecommend;
        GameObject m_recommend;

        public ShopItemPanel.OnBuyClick m_buyClick;


        /// <summary>
        /// Every key except the recommend marker is required, and a missing one throws.
        /// `TryGetValue` leaves `m_recommend` null when that child is absent.
        /// </summary>
        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_BuyCount = allGameObjects["PG_BuyCount"];
            m_ItemImg = allGameObjects["PG_Item_Img"];
            m_PromotionImg = allGameObjects["PG_Promotion_Icon"];
            m_IconFood = allGameObjects["PG_Icon_Food"];
            m_IconRMB = allGameObjects["PG_Icon_RMB"];
            m_IconBean = allGameObjects["PG_Icon_Bean"];
            m_IconGold = allGameObjects["PG_Icon_Gold"];
            m_Price = allGameObjects["PG_Price"];

            m_NormalBuyBtn = allGameObjects["PG_RMB_Buy_Btn"];
            m_BeanBuyBtn = allGameObjects["PG_Bean_Buy_Btn"];

            allGameObjects.TryGetValue("PG_Prompt_CanExchangeGoldByVoucher", out m_recommend);

            ViewTools.subscribeButtonEvent(m_NormalBuyBtn, onBuyButtonClicked);
            ViewTools.subscribeButtonEvent(m_BeanBuyBtn, onBuyButtonClicked);
        }

        /// <summary>
        /// An explicit cast, so data of another type throws. Null data returns early and leaves the
        /// prefab's defaults. `SetNativeSize` resizes the image to the loaded sprite.
        /// </summary>
        protected override void OnRefresh()
        {
            Shop_Shelf shopItem = (Shop_Shelf)Data;

            if (shopItem == null)
            {
                return;
            }

            Shop_SalePackage salePackage = LocalModelManager.Instance.GetShop_SalePackageModelInstance().GetElementById(shopItem.SalePackageId);

            //设置货品图片
            Sprite sImage = (Sprite)ResourcesManager.Load(
                "UI/Shop/Package/" + salePackage.IconId, typeof(Sprite));
             
            m_ItemImg.GetComponent<Image>().sprite = sImage;
            m_ItemImg.GetComponent<Image>().SetNativeSize();



            //设置商品折扣的图片
            if (shopItem.PromotionId  == 1)
            {
                // A `PromotionId` of 1 hides the badge. Any other id looks up its promotion row
                // and icon.
                m_PromotionImg.SetActive(false);
            }
            else
            {
                Shop_Promotion shopShelfId = LocalModelManager.Instance.GetShop_PromotionModelInstance().GetElementById(shopItem.PromotionId);

                Sprite sImagePromotion = (Sprite)ResourcesManager.Load(
                    "UI/Shop/Promotion/" + shopShelfId.IconId, typeof(Sprite));

                // When the sprite fails to load, the badge keeps whatever active state it had
                // before.
                if (sImagePromotion != null)
                {
                    m_PromotionImg.SetActive(true);
                    m_PromotionImg.GetComponent<Image>().sprite = sImagePromotion;
                }
            }


            //设置购买数量文本
            if (salePackage.ItemShowText.Length > 0)
            {
                m_BuyCount.GetComponent<Text>().text = salePackage.ItemShowText;
            }
            else
            {
                m_BuyCount.GetComponent<Text>().text = string.Empty;
            }



            //设置支付类型图标
            if (salePackage.PayType == 2)
            {
                // Only `PayType` 2, 3, RMB and 5 are handled, each showing its one icon. Any other
                // value leaves all four icons as they were.
                m_IconFood.SetActive(true);
                m_IconBean.SetActive(false);
                m_IconRMB.SetActive(false);
                m_IconGold.SetActive(false);
            }
            else if (salePackage.PayType == 3)
            {
                m_IconFood.SetActive(false);
                m_IconBean.SetActive(true);
                m_IconRMB.SetActive(false);
                m_IconGold.SetActive(false);
            }
            else if (salePackage.PayType == (int)ShopPayType.RMB)
            {
                m_IconFood.SetActive(false);
                m_IconBean.SetActive(false);
                m_IconRMB.SetActive(true);
                m_IconGold.SetActive(false);
            }
            else if (salePackage.PayType == 5)
            {
                m_IconFood.SetActive(false);
                m_IconBean.SetActive(false);
                m_IconRMB.SetActive(false);
                m_IconGold.SetActive(true);
            }


            //设置价格
                //人民币的特殊处理
            if (salePackage.PayType == (int)ShopPayType.RMB)
            {
                // For RMB, `Price` is an id into the product price table, and the text shown is
                // that row's `DefaultPrice`. For any other pay type, `Price` is printed as it is.
                var ppp = LocalModelManager.Instance.GetProductPrice_ProductPriceModelInstance().
                    GetElementById(salePackage.Price);
                m_Price.GetComponent<Text>().text = ppp.DefaultPrice.ToString();

            }
            //其他货币的文本直接设置
            else
            {
                m_Price.GetComponent<Text>().text = salePackage.Price.ToString();
            }

            // The normal buy button is always shown. This method never changes the bean buy
            // button.
            m_NormalBuyBtn.SetActive(true);

            // Unity's object-to-bool conversion is false for a null or destroyed object, so a
            // missing marker is skipped.
            if (m_recommend)
            {
                m_recommend.SetActive(m_needRecommend);
            }
        }

        public void setBuyButtonClick(ShopItemPanel.OnBuyClick click)
        {
            m_buyClick = click;
        }

        /// <summary>
        /// Separate from the base root click, which goes to `m_click`. Nothing happens without a
        /// handler set by `setBuyButtonClick`.
        /// </summary>
        public void onBuyButtonClicked()
        {
            if (m_buyClick != null)
            {
                GameUtil.PlaySound("UI/U02_anniu", false);

                m_buyClick.Invoke(m_index, Data);
            }
        }

        protected override void OnSetData(object data)
        {
        }

        /// <summary>
        /// Applies the flag at once, and again at every refresh.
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
