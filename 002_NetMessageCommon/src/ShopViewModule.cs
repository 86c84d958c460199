/*
 * Runs the shop screen: one tab per shop id the shop data module lists, the selected tab's shelves
 * five per page, the gold and diamond balances, and buy clicks turned into a platform payment, an
 * in-app purchase request or a CGBuyItem message. Subscribed events and button handlers end in
 * Refresh. OnRefresh calls ClearAll first and then rebuilds the tabs and item panels, so no widget
 * outlives a refresh. The selected tab, the 1-based page and the page count are shared between
 * calls. OnCreate must run first, since it binds every panel object the other methods touch.
 */
using System;
using System.Collections.Generic;
using GameLogic;
using NetMessageCommon;
using LocalModels;
using LocalModels.Bean;
using UnityEngine;
using UnityEngine.UI;
using ViewModules.ViewCommon;

/// <summary>
/// 购买金币的界面.
/// 用于显示要购买的游戏币的档位及相关套餐.
/// This Panel to show the Game Coin for purchase by money.
/// </summary>
class ShopViewModule : ViewModule
{
    /// <summary>
    /// Page size used both by CalucateMaxPage and by the slice taken in OnRefresh; changing it
    /// changes both together.
    /// </summary>
    readonly int MAX_CARD_PER_PAGE = 5;

    /// <summary>
    /// Tab buttons built by makeTabButton; emptied and destroyed by ClearAll on every refresh.
    /// </summary>
    List<ShopTabButton> m_shopTabBtnList = new List<ShopTabButton>();
    GameObject m_TabBtnGroup;

    /// <summary>
    /// 存储和显示所有的商店——按照金币，软妹币.
    /// </summary>
    ShopType m_CurrentSelectShop = ShopType.SoftCurrency;

    /// <summary>
    /// Item panels for the current page only; ClearAll destroys them before each rebuild.
    /// </summary>
    List<ShopItemPanel> m_shopItemList = new List<ShopItemPanel>();
    /// <summary>
    /// 显示道具的显示窗口.
    /// 每次显示5个.
    /// </summary>
    GameObject m_ItemPanelGroup;

    /// <summary>
    /// 1-based page of the current tab. onTabBtnClicked resets it to 1, and the page buttons keep
    /// it within 1..m_maxPage.
    /// </summary>
    int m_curPage = 1;
    /// <summary>
    /// Page count of the current tab, recomputed by CalucateMaxPage during OnRefresh; never below
    /// 1.
    /// </summary>
    int m_maxPage = 1;

    /// <summary>
    /// 点击下一页的按钮.
    /// </summary>
    GameObject m_objNextButton;

    /// <summary>
    /// 前一页.
    /// </summary>
    GameObject m_objPreviousButton;

    /// <summary>
    /// 细节的卡牌.
    /// </summary>
    GameObject m_objDetailCardPanel;
    /// <summary>
    /// Image inside the detail panel whose sprite onPackageClicked sets and onCloseDetailPanel
    /// clears.
    /// </summary>
    GameObject m_objDetailCard;

    /// <summary>
    /// Bound in OnCreate to the object named PG_FoodCount and filled from the Gold attribute in
    /// OnRefresh.
    /// </summary>
    Text m_textGold;
    Text m_textDiamond;

    /// <summary>
    /// 本窗口是否已经打开.
    /// This parameter use to identify if the shop mall is opened.
    /// </summary>
    bool isViewOpen = false;

    /// <summary>
    /// 获取商店数据模块的引用，每次使用的时候都重新获取.
    /// </summary>
    ShopDataModule ShopDataModule { get { return GameUtil.getShopDataModule(); } }

    /// <summary>
    /// Optional effects: they stay null when the prefab lacks the matching PG_ object, and every
    /// use checks for null first.
    /// </summary>
    UIEffect m_uiEffect_Gold = null;
    GameObject m_effectUIPanel_Gold = null;

    /// <summary>
    /// The food effect is driven by the Diamond attribute in showFoodUpEffect.
    /// </summary>
    UIEffect m_uiEffect_Food = null;
    GameObject m_effectUIPanel_Food = null;

    /// <summary>
    /// Get the module's name.
    /// the name is used to check the reference releasing.
    /// if a module's name is used by other object's name ,
    /// this may case the module can not be closed correctly.
    /// </summary>
    public override string OnGetModuleName()
    {
        return ViewModuleName.ShopViewModule;
    }

    /// <summary>
    /// The view module put the interested event to the reference
    /// let the event can come to this module .
    /// </summary>
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventId.OpenShopView, this);
        eventSystem.subscribeEvent(EventId.NotifyShopProductPrice, this);
        eventSystem.subscribeEvent(EventId.GCBuyItem, this);
        eventSystem.subscribeEvent(EventId.GCAccountInfo, this);        
    }

    /// <summary>
    /// View module will receive the notice for the event .
    /// </summary>
    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case EventId.OpenShopView:
                {
                    /* 点击商城按钮的时候，SHOP面板需要先初始化显示到1级页面，
                     * 然后查看CGetShopProductPrice，是否需要让SHOP面板显示其他界面，在点击的时候，如果是金币，就切换到金币页面。
                     */
                    int shopTypeNum = (int)eventObject.m_eventData;
                    // The event data is an int that is unboxed and cast to ShopType. The current
                    // page is left as it is here.
                    m_CurrentSelectShop = (ShopType)shopTypeNum;
                    OpenThisViewModule();
                    // An open shop (its own charge buttons) switches to the asked tab.
                    Refresh();
                    break;
                }
            case EventId.NotifyShopProductPrice:
                {
                    // The price list itself is read through ShopDataModule during the refresh, not
                    // from this payload.
                    GCShopItemIds ids = eventObject.m_eventData as GCShopItemIds;
                    // 刷新当前面板.


                    Refresh();
                    break;
                }
            case EventId.GCBuyItem:
                {
                    GCBuyItem receiveData = eventObject.m_eventData as GCBuyItem;
                    // A failed buy is reported even when the shop is closed. failReason is used as
                    // a localization key.
                    if (!receiveData.success)
                    {
                        String buyFailedMessage = GameUtil.GetLocalString(receiveData.failReason);
                        // 显示购买失败的警告.
                        GameUtil.showPromptForSystemMessage(buyFailedMessage);
                    }
                    else
                    {
                        string buySucceedPromptStr = GameUtil.GetLocalString("ShopBuyItemSuccess");
                        // The success prompt and the refresh happen only while this view is open.
                        if (isViewOpen)
                        {
                            GameUtil.showPromptForSystemMessage(buySucceedPromptStr);

                            Refresh();
                        }
                    }
                    break;
                }
            case EventId.GCAccountInfo:
                {
                    GCAccountInfo receiveData = eventObject.m_eventData as GCAccountInfo;
                    // Both effect calls return early unless the view manager reports this module
                    // as opened, so account updates received while closed only refresh.
                    showGoldUpEffect();
                    showFoodUpEffect();

                    Refresh();
                    break;
                }
        }
    }

    /// <summary>
    /// OnCreate 函数用于实例化自己的界面面板.
    /// 设置好按钮的响应和更新显示.
    /// </summary>
    public override GameObject OnCreate()
    {
        // Loads the shop prefab and instantiates it. Every PG_ lookup below except the two effect
        // names assumes the object exists; a missing key makes the dictionary indexer throw.
        UnityEngine.Object t = ResourcesManager.Load("UI/ShopPanel", typeof(GameObject));
        GameObject createdObject = (GameObject)UnityEngine.Object.Instantiate(t);

        // Maps object names in the instantiated hierarchy to their GameObjects for the lookups
        // that follow.
        Dictionary<string, GameObject> dic = ViewTools.collectAllGameObjects(createdObject);

        m_TabBtnGroup = dic["PG_TabBtnGroup"];
        m_ItemPanelGroup = dic["PG_ItemGroup"];

        m_objPreviousButton = dic["PG_PreviousPage"];
        m_objNextButton = dic["PG_NextPage"];
        m_textDiamond = dic["PG_DiamondCount"].GetComponent<Text>();
        m_textGold = dic["PG_FoodCount"].GetComponent<Text>();

        m_objDetailCardPanel = dic["PG_DetailPanel"];
        m_objDetailCard = dic["PG_DetailImg"];

        ViewTools.subscribeButtonEvent(m_objPreviousButton, onButtonPrevious);
        ViewTools.subscribeButtonEvent(m_objNextButton, onButtonNext);
        ViewTools.subscribeButtonEvent(dic["PG_ReturnBtn"], onButtonClose);
        ViewTools.subscribeButtonEvent(dic["PG_ChargeFoodBtn"], this.OnChargeFoodBtnClick);
        ViewTools.subscribeButtonEvent(dic["PG_ChargeMoneyBtn"], this.OnChargeGoldBtnClick);
        // Clicking the dimmed detail panel or the image itself hides the detail view.
        ViewTools.subscribeButtonEvent(m_objDetailCardPanel, onCloseDetailPanel);
        ViewTools.subscribeButtonEvent(m_objDetailCard, onCloseDetailPanel);//为了解决右侧面板点击一次不灵活的问题


        // The effect objects are optional; each one is created hidden and shown only by the
        // matching show method.
        if (dic.ContainsKey("PG_GoldUpUIEffect"))
        {
            m_uiEffect_Gold = new UIEffect();
            m_effectUIPanel_Gold = dic["PG_GoldUpUIEffect"];
            m_uiEffect_Gold.Create(m_effectUIPanel_Gold);
            m_uiEffect_Gold.SetActive(false);
        }


        if (dic.ContainsKey("PG_FoodUpUIEffect"))
        {
            m_uiEffect_Food = new UIEffect();
            m_effectUIPanel_Food = dic["PG_FoodUpUIEffect"];
            m_uiEffect_Food.Create(m_effectUIPanel_Food);
            m_uiEffect_Food.SetActive(false);
        }
        

        return createdObject;
    }

    /// <summary>
    /// 商城界面窗口，设置标志，表示目前窗口处于打开状态.
    /// This function is used to set the status as opened.
    /// </summary>
    public override void OnOpen()
    {
        // Refresh runs before isViewOpen becomes true, so anything in this first refresh that
        // checks the flag still sees the view as closed.
        Refresh();
        isViewOpen = true;
        // The shelves on sale come with GCShopItemIds (NotifyShopProductPrice), which refreshes again.
        GameUtil.DispatchEvent(EventId.REQUEST_SHOP_ITEMS);
    }

    void closeGoldUpEffectPanel()
    {
        if (m_uiEffect_Gold != null)
        {
            m_uiEffect_Gold.SetActive(false);
        }
    }

    void showGoldUpEffect()
    {
        if (m_uiEffect_Gold == null)
        {
            return;
        }

        // Skips the effect when the module is not open, so no sound or animation plays for a
        // hidden panel.
        if (!Singleton<ViewModuleManager>.getSingleton().isOpened(OnGetModuleName()))
        {
            return;
        }

        // Compares the stored pre-change value with the current one. The effect plays only on an
        // increase, e.g. 500 to 800, and not when gold is spent or unchanged.
        long old_value = GameUtil.getAccountDataModule().PlayerAttributeBeforeChange[PlayerAttributeKey.Gold];
        long now_value = GameUtil.getAccountDataModule().PlayerAttribute[PlayerAttributeKey.Gold];
        if (now_value > old_value)
        {
            m_uiEffect_Gold.SetActive(true);
            m_uiEffect_Gold.RestartEffect();
            GameUtil.PlaySound("UI/goldup");
            // Invoke receives the method name as a string, so renaming closeGoldUpEffectPanel
            // means changing this literal too. The effect is hidden again after 1.0 second.
            Invoke("closeGoldUpEffectPanel", 1.0f);
        }
    }


    void closeFoodUpEffectPanel()
    {
        if (m_uiEffect_Food != null)
        {
            m_uiEffect_Food.SetActive(false);
        }
    }

    void showFoodUpEffect()
    {
        if (m_uiEffect_Food == null)
        {
            return;
        }

        if (!Singleton<ViewModuleManager>.getSingleton().isOpened(OnGetModuleName()))
        {
            return;
        }


        long old_value = GameUtil.getAccountDataModule().PlayerAttributeBeforeChange[PlayerAttributeKey.Diamond];
        long now_value = GameUtil.getAccountDataModule().PlayerAttribute[PlayerAttributeKey.Diamond];
        if (now_value > old_value)
        {
            m_uiEffect_Food.SetActive(true);
            m_uiEffect_Food.RestartEffect();
            GameUtil.PlaySound("UI/goldup");
            // Same one-second hide as the gold effect, keyed by the method name string.
            Invoke("closeFoodUpEffectPanel", 1.0f);
        }
    }



    /// <summary>
    /// 关闭界面模块.
    /// This function is used to set the status as closed.
    /// </summary>
    public override void OnClose()
    {
        isViewOpen = false;
        // Destroys the tab buttons and item panels before the effects are torn down.
        ClearAll();


        m_effectUIPanel_Gold = null;
        if (m_uiEffect_Gold != null)
        {
            m_uiEffect_Gold.Destory();
        }


        m_effectUIPanel_Food = null;
        if (m_uiEffect_Food != null)
        {
            m_uiEffect_Food.Destory();
        }
    }

    /// <summary>
    /// OnRefresh() function is used to re-load the data and update the view when need.
    /// </summary>
    public override void OnRefresh()
    {
        // Every refresh starts from an empty tab group and item list, so widgets are never
        // duplicated.
        ClearAll();

        makeTabButton();
        toggleTabSelectStatus(m_CurrentSelectShop);


        m_textDiamond.text = GameUtil.getAccountDataModule().PlayerAttribute[PlayerAttributeKey.Diamond].ToString();
        m_textGold.text = GameUtil.getAccountDataModule().PlayerAttribute[PlayerAttributeKey.Gold].ToString();

        // With no shelves to show, only the tabs and balances are updated. m_maxPage keeps its
        // last value and tab recommend marks are not recomputed.
        if (ShopDataModule.NeedShowItemIds.Count == 0)
        {
            return;
        }


        List<Shop_Shelf> itemList = new List<Shop_Shelf>();
        foreach (int shopShelfId in ShopDataModule.NeedShowItemIds)
        {
            // The special shelf is listed only while the account can claim that reward, and each
            // such refresh also shows the BrokeCountReward prompt. Otherwise the shelf is skipped.
            if (shopShelfId == ShopDataModule.BROKE_REWARD_GET_SHELF_TEMPLATE_ID)
            {
                if (GameUtil.getAccountDataModule().CanGetBrokeReward())
                {
                    GameUtil.showPromptForSystemMessage(GameLocalString.getStringWithoutFormat("BrokeCountReward"));
                }
                else
                {
                    continue;
                }
            }
            itemList.Add(LocalModelManager.Instance.GetShop_ShelfModelInstance().GetElementById(shopShelfId));
        }
        // Keeps only the shelves whose ShopId equals the selected tab's ShopType value.
        itemList = itemList.FindAll((p) => { return p.ShopId == (int)m_CurrentSelectShop; });

        // Orders by ShelfPosition ascending through subtraction. Positions 3 and 1 give 3-1=2, so
        // position 1 comes first.
        itemList.Sort((p, q) => { return p.ShelfPosition - q.ShelfPosition; });

        UnityEngine.Object t = ResourcesManager.Load("UI/Component/ShopItemPanel", typeof(GameObject));

        // Must run before the slice below, since the page buttons clamp against the m_maxPage it
        // sets.
        CalucateMaxPage(itemList.Count);

        // Slices the filtered list by page. With 12 shelves, page 2 covers indices 5..9 and page 3
        // covers 10..11, because endIndex is capped at the list count.
        int startIndex = (m_curPage - 1) * MAX_CARD_PER_PAGE;
        int endIndex = Math.Min(startIndex + MAX_CARD_PER_PAGE, itemList.Count);
        for (int i = startIndex; i < endIndex; i++)
        {
            ShopItemPanel shopItemPanel = new ShopItemPanel();
            shopItemPanel.SetRecommend(GameUtil.getAccountDataModule().CheckShopRecommond(itemList[i].SalePackageId));
            shopItemPanel.Create(m_ItemPanelGroup,
                    t,
                    i,
                    onPackageClicked,
                    itemList[i]);
            shopItemPanel.setBuyButtonClick(onPackageBuyBtnClicked);
            m_shopItemList.Add(shopItemPanel);
        }

        CheckTabButtonRecommend();
    }

    public void CheckTabButtonRecommend()
    {
        // The shop-wide recommend flag is cleared first and set again if any shelf of any tab is
        // recommended.
        Singleton<DataModuleManager>.getSingleton().getDataModule<RecommendDataModule>(DataModuleName.RecommendDataModule).SetEnable(RecommendType.Shop, false);
        // Walks every ShopType value, including types with no tab. SetTabButtonRecommend then only
        // affects a tab whose Data matches. Unlike OnRefresh, the special reward shelf is not
        // filtered out here.
        foreach (ShopType shopType in Enum.GetValues(typeof(ShopType)))
        {
            bool needRecommend = false;
            List<Shop_Shelf> itemList = new List<Shop_Shelf>();
            foreach (int shopShelfId in ShopDataModule.NeedShowItemIds)
            {
                itemList.Add(LocalModelManager.Instance.GetShop_ShelfModelInstance().GetElementById(shopShelfId));
            }
            itemList = itemList.FindAll((p) => { return p.ShopId == (int)shopType; });
            foreach (Shop_Shelf shop_Shelf in itemList)
            {
                if (GameUtil.getAccountDataModule().CheckShopRecommond(shop_Shelf.SalePackageId))
                {
                    needRecommend = true;
                    Singleton<DataModuleManager>.getSingleton().getDataModule<RecommendDataModule>(DataModuleName.RecommendDataModule).SetEnable(RecommendType.Shop, true);
                }
            }
            SetTabButtonRecommend(shopType, needRecommend);
        }
    }

    private void makeTabButton()
    {
        List<Shop_Shop> shopInfoList = new List<Shop_Shop>();
        // Iterates NeedShowShopIds, which hold shop ids despite the loop variable's name. Each id
        // becomes the tab button's Data, which toggleTabSelectStatus and onTabBtnClicked read as
        // an int.
        foreach (int shopShelfId in ShopDataModule.NeedShowShopIds)
        {
            shopInfoList.Add(LocalModelManager.Instance.GetShop_ShopModelInstance().GetElementById(shopShelfId));
        }

        UnityEngine.Object t = ResourcesManager.Load("UI/Component/ShopTabBtn", typeof(GameObject));

        for (int i = 0; i < shopInfoList.Count; i++)
        {
            ShopTabButton shopTabBtn = new ShopTabButton();
            shopTabBtn.Create(this.m_TabBtnGroup,
                    t,
                    i,
                    onTabBtnClicked,
                    shopInfoList[i].Id);
            m_shopTabBtnList.Add(shopTabBtn);
        }
    }

    /// <summary>
    /// 计算出总的页数, 需要考虑是否道具总数是每页数量的整数倍的情况.
    /// </summary>
    void CalucateMaxPage(int itemCount)
    {
        // Float division rounded up: 12 items give 12/5 = 2.4 and then 3 pages, 10 items give
        // exactly 2. Zero items give 0, which the check below raises to 1.
        m_maxPage = (int)Math.Ceiling((float)itemCount / (float)MAX_CARD_PER_PAGE);

        if (m_maxPage < 1)
            m_maxPage = 1;
    }

    /// <summary>
    /// Clear all the destroy the element that inherited from Singleton.
    /// </summary>
    public override void ClearAll()
    {
        // 需要删除已经存在的子元素.
        GameUtil.DestoryAllChildren(this.m_TabBtnGroup);
        // Each tab button is also destroyed through its own Destory after the children under the
        // group have been removed.
        foreach (ShopTabButton item in m_shopTabBtnList)
        {
            item.Destory();
        }
        m_shopTabBtnList.Clear();

        // 清理卡牌道具界面.
        foreach (ShopItemPanel item in m_shopItemList)
        {
            item.Destory();
        }
        m_shopItemList.Clear();
    }

    /// <summary>
    /// 某个具体的卡牌被点击以后做出的响应.
    /// </summary>
    public void onPackageClicked(int index, System.Object data)
    {
        GameUtil.PlaySound("UI/U02_anniu");

        UnityEngine.UI.Image image = m_objDetailCard.GetComponent<UnityEngine.UI.Image>();

        Shop_Shelf shopItem = (Shop_Shelf)data;

        Shop_SalePackage itemData = LocalModelManager.Instance.GetShop_SalePackageModelInstance().GetElementById(shopItem.SalePackageId);
        // An empty TipsImage means the package has no tip, and the click only plays the sound.
        if (itemData.TipsImage.Length > 0)
        {
            String imgPath = "UI/Shop/Tips/" + itemData.TipsImage;
            UnityEngine.Object t = ResourcesManager.Load(imgPath, typeof(UnityEngine.Sprite));
            Sprite sprite = (Sprite)t;
            if (sprite != null)
            {
                image.sprite = sprite;
                m_objDetailCardPanel.SetActive(true);
            }
            else
            {
                // When the sprite cannot be loaded, the detail panel stays hidden and only an
                // error is logged.
                LogUtil.Error("Can not show Tips panel, the target pic not found!  name= " + itemData.TipsImage );
            }
        }
    }
    
    public void onPackageBuyBtnClicked(int index, System.Object data)
    {
        LogUtil.Info("Buy Item Clicked! index=" + index);

        Shop_Shelf shopShelfItem = (Shop_Shelf)data;
        // The special reward shelf sends a mission reward claim instead of a purchase, with no
        // balance check or price shown.
        if (shopShelfItem.Id == ShopDataModule.BROKE_REWARD_GET_SHELF_TEMPLATE_ID)
        {
            CGGetMissionReward receiveData = new CGGetMissionReward();
            receiveData.missionTemplateId = GameUtil.getAccountDataModule().BROKE_REWARD_MISSION_TEMPLATE_ID;
            GameUtil.sendMessage(receiveData);

            // 招财进宝不需要显示交易金额，让服务器下发链接请求显示在玩家的收集里就OK.
            return;
        }

        // Non-RMB packages must pass the discounted balance check. RMB packages always pass and go
        // on to the payment branch below.
        if (!checkCanBuyItem(shopShelfItem))
        {
            string prompt = GameUtil.GetLocalString("DoNotHaveEnoughCharge");
            GameUtil.showPromptForSystemMessage(prompt);
            return;
        }

        Shop_SalePackage itemData = LocalModelManager.Instance.GetShop_SalePackageModelInstance().GetElementById(shopShelfItem.SalePackageId);
        if (IsMustUseRmb(shopShelfItem.SalePackageId))
        {
            // Looks up the store product id linked to this shelf's price template.
            String productID = GameUtil.getShopDataModule().GetProductPriceTemplateByShopShelfId(shopShelfItem.Id).ProductId;
            if (itemData.PayType == (int)ShopPayType.RMB)
            {
                // On iPhone the payment manager handles the purchase. Every other platform sends
                // an in-app purchase request on the Android channel.
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    PaymentManager.Instance.Buy(productID);
                    return;
                }
                else
                {
                    GameUtil.getAccountDataModule().SendIapRequest(ShopChannelType.Android, productID, String.Empty, shopShelfItem.SalePackageId, String.Empty, 0);
                    return;
                }
            }
            // 正常情况玩家购买金币和钻石不会走到这里来.
        }
        else
        {
            // Currency purchases go to the server, and the result returns as the GCBuyItem event
            // handled in OnHandleEvent.
            CGBuyItem receiveData = new CGBuyItem(); 
            receiveData.shopShelfId = ((Shop_Shelf)data).Id;
            receiveData.userName = GameUtil.getAccountDataModule().UserName;
            GameUtil.sendMessage(receiveData);
        }
    }

    /// <summary>
    /// 判断是否使用人民币，
    /// 检测价格对应的付费类型是否是人民币.
    /// </summary>
    bool IsMustUseRmb(int salePackageId)
    {
        Shop_SalePackage data = LocalModels.LocalModelManager.Instance.GetShop_SalePackageModelInstance().GetElementById(salePackageId);
        return data.PayType == (int)ShopPayType.RMB; // 1表示人民币.
    }

    /// <summary>
    /// 检测货架上的物品是否能够购买.
    /// 1.要考虑原价, 需要考虑打折.
    /// 2.根据玩家的金币数判断是否足够, 如果足够, 在发送购买请求前需要显示交易内容.
    /// </summary>
    bool checkCanBuyItem(Shop_Shelf shelf)
    {
        Shop_SalePackage itemData = LocalModelManager.Instance.GetShop_SalePackageModelInstance().GetElementById(shelf.SalePackageId);
        if (itemData.PayType == (int)ShopPayType.RMB)
        {
            // Rmb 购买, 总是可以购买的. 实际上承载RMB的SalePackage配置的价格都是0
            return true;
        }

        long accountPlayerAttributeValue = 0;
        // Pay types 2, 3 and 5 map to Diamond, Coupon and Gold. Any other non-RMB type leaves the
        // balance at 0, so only a price of 0 or less passes.
        switch (itemData.PayType)
        {
            case 2:
                {
                    accountPlayerAttributeValue = GameUtil.getAccountDataModule().PlayerAttribute[PlayerAttributeKey.Diamond];
                    break;
                }
            case 3:
                {
                    accountPlayerAttributeValue = GameUtil.getAccountDataModule().PlayerAttribute[PlayerAttributeKey.Coupon];
                    break;
                }
            case 5:
                {
                    accountPlayerAttributeValue = GameUtil.getAccountDataModule().PlayerAttribute[PlayerAttributeKey.Gold];
                    break;
                }
        }

        // 原价.
        int price = itemData.Price;

        Shop_Promotion promotionData = LocalModelManager.Instance.GetShop_PromotionModelInstance().GetElementById(shelf.PromotionId);
        // The discount multiplies the price and the result is rounded up. A price of 99 with a
        // discount of 0.85 gives 84.15, which becomes 85.
        price = (int)Math.Ceiling(price * promotionData.Discount);
        if (price <= accountPlayerAttributeValue)
        {
            return true;
        }

        return false;
    }

    public void onCloseDetailPanel()
    {
        GameUtil.PlaySound("UI/U02_anniu");

        UnityEngine.UI.Image image = m_objDetailCard.GetComponent<UnityEngine.UI.Image>();
        if (image.sprite != null)
        {
            image.sprite = null;
            // After the sprite reference is dropped, Unity's UnloadUnusedAssets can free the tip
            // image that was loaded from Resources.
            Resources.UnloadUnusedAssets();
        }
        m_objDetailCardPanel.SetActive(false);
    }

    private void toggleTabSelectStatus(ShopType currentShop)
    {
        foreach (ShopTabButton item in m_shopTabBtnList)
        {
            // Tab Data holds the shop id set in makeTabButton, and it is compared with the
            // ShopType value.
            int nIndex = (int)item.Data;
            if (nIndex == (int)currentShop)
            {
                item.setButtonSelectStatus(true);
            }
            else
            {
                item.setButtonSelectStatus(false);
            }
        }
    }

    private void SetTabButtonRecommend(ShopType currentShop, bool needRecommend)
    {
        foreach (ShopTabButton item in m_shopTabBtnList)
        {
            int nIndex = (int)item.Data;
            if (nIndex == (int)currentShop)
            {
                item.SetRecommend(needRecommend);
            }
        }
    }

    public void onTabBtnClicked(int index, System.Object data)
    {
        GameUtil.PlaySound("UI/U02_anniu");

        int nIndex = (int)data;

        m_CurrentSelectShop = (ShopType)nIndex;

        // A new tab always starts on its first page.
        m_curPage = 1;
        Refresh();
    }

    public void onButtonPrevious()
    {
        GameUtil.PlaySound("UI/U02_anniu");

        // On page 1 the decrement reaches 0, is set back to 1, and returns without a refresh.
        m_curPage--;
        if (m_curPage < 1)
        {
            m_curPage = 1;
            return;
        }
        Refresh();
    }

    public void onButtonNext()
    {
        GameUtil.PlaySound("UI/U02_anniu");

        m_curPage++;

        // m_maxPage comes from the last OnRefresh. On the last page the increment is undone and no
        // refresh runs.
        if (m_curPage > m_maxPage)
        {
            m_curPage = m_maxPage;
            return;
        }
        Refresh();

    }

    public void onButtonClose()
    {
        GameUtil.PlaySound("UI/U02_anniu");

        CloseThisViewModule();
        // Closing the shop always opens the hall panel in its place.
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.HallPanelViewModule);
    }

    /// <summary>
    /// 打开购买金币的界面. Open the shop view module for purchase the Gold Coin.
    /// </summary>
    public void OnChargeGoldBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");

        // 采用事件的机制，让商城面板显示的内容显示为金币.
        GameUtil.DispatchEvent(EventId.OpenShopView, (int)ShopType.Gold);
    }

    /// <summary>
    /// 打开购买钻石的界面. Open the shop view module for purchase the Diamond.
    /// </summary>
    public void OnChargeFoodBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");

        // Opens the SoftCurrency tab the same way, through the OpenShopView event.
        GameUtil.DispatchEvent(EventId.OpenShopView, (int)ShopType.SoftCurrency);
    }
}
