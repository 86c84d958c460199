// Stand-in for the game's server: the shop (shelves on sale, buying with game money) and in-app purchase,
// from the Shop_Shop, Shop_Shelf, Shop_SalePackage, Shop_Promotion, ProductPrice and Item tables.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using LocalModels.Bean;
using LocalModels.Model;
using NetMessageCommon;

namespace GameServer
{
    public partial class Server
    {
        // Shown by the client through its LocalString table (GCBuyItem, GCIapResponse, GCIapAlipayPayResponse failReason).
        public const string TipNotEnoughMoney = "DoNotHaveEnoughCharge";
        public const string TipNotOnSale = "ShopItemNotOnSale";
        public const string TipNotPaid = "IapNotPaid";
        public const string TipBought = "ShopBuyItemSuccess";

        // Item_Item ItemType of a currency: giving one adds to the player attribute named in its EffectParams.
        const int CurrencyItemType = 1;

        partial class Account
        {
            // One entry per item held (ItemInfo names only the template).
            public List<ItemInfo> Items = new List<ItemInfo>();
        }

        /// <summary>
        /// The store's receipt check (stubs/Payment). There is no store here, so every transaction is unpaid;
        /// only a test may put in a verifier that answers paid.
        /// </summary>
        public IPaymentVerifier Store = new DefaultPaymentVerifier();

        // Store transactions already credited, so a verified transaction pays once.
        readonly HashSet<string> m_creditedTransactions = new HashSet<string>();

        void On(Session session, CGRequestShopItems request)
        {
            GCShopItemIds reply = new GCShopItemIds();
            List<Shop_Shop> shops = Table<Shop_ShopModel>(Shop_Shop.data_file).GetAllElements().FindAll(s => s.Enable != 0);
            reply.shopIdList.AddRange(shops.Select(s => s.Id));
            reply.shopItemIdList.AddRange(Table<Shop_ShelfModel>(Shop_Shelf.data_file).GetAllElements()
                .Where(shelf => shelf.Enable != 0 && shops.Exists(s => s.Id == shelf.ShopId)).Select(shelf => shelf.Id));
            session.sendMessage(reply);
        }

        // Paid in game money: the price (with the shelf's promotion) leaves the account, the package's items come in.
        void On(Session session, CGBuyItem request)
        {
            Account account = session.Account;
            GCBuyItem reply = new GCBuyItem { userName = account.UserName, shopShelfId = request.shopShelfId, failReason = "" };
            Shop_Shelf shelf = Table<Shop_ShelfModel>(Shop_Shelf.data_file).GetElementById(request.shopShelfId);
            Shop_SalePackage package = shelf == null || shelf.Enable == 0 ? null : Table<Shop_SalePackageModel>(Shop_SalePackage.data_file).GetElementById(shelf.SalePackageId);
            PlayerAttributeKey? currency = package == null ? null : PayTypeCurrency(package.PayType);
            if (currency == null)
            {
                reply.failReason = TipNotOnSale;
            }
            else
            {
                Shop_Promotion promotion = Table<Shop_PromotionModel>(Shop_Promotion.data_file).GetElementById(shelf.PromotionId);
                long price = (long)Math.Ceiling(package.Price * (promotion == null ? 1f : promotion.Discount));
                if (account.Attributes[currency.Value] < price)
                {
                    reply.failReason = TipNotEnoughMoney;
                }
                else
                {
                    account.Attributes[currency.Value] -= price;
                    reply.buyItemInfos.AddRange(GivePackage(account, package));
                    reply.itemId = package.ItemId[0];
                    reply.success = true;
                }
            }
            session.sendMessage(reply);
            if (reply.success)
            {
                SendAccountInfo(session);
            }
        }

        // Shop_SalePackage PayType as the client's shop reads it: 2 food, 3 coupon, 5 gold; 1 (RMB) goes through the store.
        static PlayerAttributeKey? PayTypeCurrency(int payType)
        {
            switch (payType)
            {
                case 2: return PlayerAttributeKey.Diamond;
                case 3: return PlayerAttributeKey.Coupon;
                case 5: return PlayerAttributeKey.Gold;
                default: return null;
            }
        }

        // A package paid with real money. Without a store transaction the client asks for a web payment, which
        // the stand-in can't take; with one, the store checks the receipt and a paid transaction is credited once.
        void On(Session session, CGIapRequest request)
        {
            Account account = session.Account;
            Shop_SalePackage package = Table<Shop_SalePackageModel>(Shop_SalePackage.data_file).GetElementById(request.shopPackageId);
            ProductPrice_ProductPrice product = package == null || package.PayType != (int)ShopPayType.RMB ? null
                : Table<ProductPrice_ProductPriceModel>(ProductPrice_ProductPrice.data_file).GetElementById(package.Price);
            bool onSale = product != null && product.ProductId == request.productId;
            if (string.IsNullOrEmpty(request.transactionId))
            {
                session.sendMessage(new GCIapAlipayPayResponse { result = false, failReason = onSale ? TipNotPaid : TipNotOnSale, payWebPageContextUrl = "" });
                return;
            }
            JsonObject transaction = new JsonObject { ["transactionIdentifier"] = request.transactionId, ["productIdentifier"] = request.productId, ["detail"] = request.receiptData };
            bool paid = false;
            if (onSale)
            {
                Store.VerifyTransaction(request.shopChannelType, transaction.ToJsonString(), verified => paid = verified);
            }
            session.sendMessage(new GCIapResponse { requestTransactionId = request.transactionId, appStoreVerifyResult = paid, failReason = paid ? TipBought : onSale ? TipNotPaid : TipNotOnSale });
            if (paid && m_creditedTransactions.Add(request.transactionId))
            {
                GivePackage(account, package);
                account.ActionRecords[RecordRecharges] = Record(account, RecordRecharges) + 1;
                SendAccountInfo(session);
            }
        }

        // The package's items (ItemId and ItemCount side by side); returns the non-currency items given.
        List<ItemInfo> GivePackage(Account account, Shop_SalePackage package)
        {
            List<ItemInfo> given = new List<ItemInfo>();
            for (int i = 0; i < package.ItemId.Length; i++)
            {
                given.AddRange(GiveItem(account, package.ItemId[i], package.ItemCount[i]));
            }
            return given;
        }

        // A currency item adds to its attribute; any other item is held, one entry each.
        List<ItemInfo> GiveItem(Account account, int itemId, int count)
        {
            List<ItemInfo> given = new List<ItemInfo>();
            Item_Item item = Table<Item_ItemModel>(Item_Item.data_file).GetElementById(itemId);
            if (item != null && item.ItemType == CurrencyItemType)
            {
                account.Attributes[(PlayerAttributeKey)item.EffectParams[0]] += count;
                return given;
            }
            for (int i = 0; i < count; i++)
            {
                given.Add(new ItemInfo { ItemTemplateId = itemId });
            }
            account.Items.AddRange(given);
            return given;
        }

        // Hook of SendAccountInfo: the held items and the missions with their progress.
        void AddItemsAndMissions(Account account, GCAccountInfo info)
        {
            info.itemInfos.AddRange(account.Items);
            info.missionInfos.AddRange(BuildMissionInfos(account));
        }
    }
}
