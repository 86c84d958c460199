/*
 * Tracks which shop shelves the server wants shown and maps them to store product ids for the
 * payment layer. A REQUEST_SHOP_ITEMS event sends CGRequestShopItems. The GC_SHOP_ITEM_IDS reply
 * replaces the shown item and shop id lists, derives AllProductIds from the shelves paid in RMB
 * and initialises PaymentManager with them. Mapping runs through local templates: from shelf to
 * sale package to product price, and back from a product id to its single sale package.
 */
using System.Collections.Generic;
using LocalModels.Bean;
using NetMessageCommon;

public class ShopDataModule : DataModule
{
    public readonly int BROKE_REWARD_GET_SHELF_TEMPLATE_ID = 2001;
    public readonly int BROKE_REWARD_GET_SALE_PACKAGE_TEMPLATE_ID = 90001;
    private int m_loadTestUnitId = -1;

    /// <summary>
    /// Both lists are refilled in place on every GC_SHOP_ITEM_IDS.
    /// </summary>
    private List<int> m_NeedShowItemIds = new List<int>();
    private List<int> m_NeedShowShopIds = new List<int>();

    protected List<string> m_allProductIds = new List<string>();

    private SocketClient SocketClient
    {
        get
        {
            if (LoadTestUnitId == -1)
            {
                return GameUtil.GetSocketClient();
            }
            return LoadTestUtil.GetLoadTestUnit(LoadTestUnitId).SocketClient;
        }
    }

    public int LoadTestUnitId
    {
        get { return m_loadTestUnitId; }
        set { m_loadTestUnitId = value; }
    }

    public List<int> NeedShowItemIds
    {
        get { return m_NeedShowItemIds; }
    }

    public List<int> NeedShowShopIds
    {
        get { return m_NeedShowShopIds; }
    }

    public List<string> AllProductIds
    {
        get { return m_allProductIds; }
    }

    public override string OnGetModuleName()
    {
        return DataModuleName.ShopDataModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventId.REQUEST_SHOP_ITEMS, this);
        eventSystem.subscribeEvent(EventId.GC_SHOP_ITEM_IDS, this);
        eventSystem.subscribeEvent(EventId.GC_BUY_ITEM, this);
        eventSystem.subscribeEvent(EventId.GC_USE_ITEM, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case EventId.REQUEST_SHOP_ITEMS:
                {
                    SendRequestShopItems();
                    break;
                }
            case EventId.GC_SHOP_ITEM_IDS:
                {
                    GCShopItemIds gcShopItemIds = eventObject.m_eventData as NetMessageCommon.GCShopItemIds;
                    NeedShowItemIds.Clear();
                    NeedShowItemIds.AddRange(gcShopItemIds.shopItemIdList);
                    NeedShowShopIds.Clear();
                    NeedShowShopIds.AddRange(gcShopItemIds.shopIdList);
                    GenerateAllProductIds();
                    // PaymentManager is initialised again on every item-id reply, each time with
                    // the freshly built product list.
                    PaymentManager.Instance.Init(AllProductIds, new PaymentVerifer());
                    break;
                }
            case EventId.GC_BUY_ITEM:
                {
                    GCBuyItem gcBuyItem = eventObject.m_eventData as NetMessageCommon.GCBuyItem;
                    if (!gcBuyItem.success)
                    {
                    }
                    break;
                }
        }
    }

    private void GenerateAllProductIds()
    {
        // Order follows NeedShowItemIds. Duplicates are kept, and shelves not paid in RMB add
        // nothing.
        AllProductIds.Clear();
        foreach (var id in NeedShowItemIds)
        {
            var productTemplate = GetProductPriceTemplateByShopShelfId(id);
            if (productTemplate != null)
            {
                AllProductIds.Add(productTemplate.ProductId);
            }
        }
    }

    /// <summary>
    /// id 货架ID
    /// </summary>
    public ProductPrice_ProductPrice GetProductPriceTemplateByShopShelfId(int shopShelfId)
    {
        // Looks up the shelf, then its sale package; the package's Price field is then used as the
        // id of the product-price template.
        Shop_Shelf shopShelfTemplate = LocalModels.LocalModelManager.Instance.GetShop_ShelfModelInstance().GetElementById(shopShelfId);
        Shop_SalePackage salePackageTemplate = LocalModels.LocalModelManager.Instance.GetShop_SalePackageModelInstance().GetElementById(shopShelfTemplate.SalePackageId);                
        // Only RMB-paid packages map to a store product; any other pay type yields null.
        if (salePackageTemplate.PayType == (int)ShopPayType.RMB)
        {
            ProductPrice_ProductPrice productPriceTemplate = LocalModels.LocalModelManager.Instance.GetProductPrice_ProductPriceModelInstance().GetElementById(salePackageTemplate.Price);
            return productPriceTemplate;
        }
        return null;
    }

    public Shop_SalePackage GetShopSalePackageTemplateByProductId(string productId)
    {
        List<ProductPrice_ProductPrice> productPriceTemplates = LocalModels.LocalModelManager.Instance.GetProductPrice_ProductPriceModelInstance().GetAllElements();
        // Reverse lookup: takes the first product-price template whose ProductId matches exactly.
        ProductPrice_ProductPrice productPriceTemplate = productPriceTemplates.Find(p => { return p.ProductId.Equals(productId); });
        if (productPriceTemplate == null)
        {
            return null;
        }

        List<Shop_SalePackage> salePackageTemplates = LocalModels.LocalModelManager.Instance.GetShop_SalePackageModelInstance().GetAllElements();
        List<Shop_SalePackage> targetSalePackageTemplate = salePackageTemplates.FindAll(p => { return (p.PayType == (int)ShopPayType.RMB) && (p.Price == productPriceTemplate.Id); });
        // Exactly one RMB package must point at that price id; none or several give null.
        if (targetSalePackageTemplate.Count != 1)
        {
            return null;
        }

        return targetSalePackageTemplate[0];
    }

    public void SendRequestShopItems()
    {
        CGRequestShopItems requestShopItems = new CGRequestShopItems();
        SocketClient.SendMessage(requestShopItems);
    }
}
