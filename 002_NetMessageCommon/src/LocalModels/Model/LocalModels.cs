using LocalModels.Bean;
using LocalModels.LocalModel;

namespace LocalModels.Model
{
    // One model per table, keyed by the bean's Id.
    public class Grade_GradeModel : LocalModelBase<int, Grade_Grade> { protected override int GetId(Grade_Grade bean) { return bean.Id; } }
    /// <summary>
    /// GetId gives the key lookups use; for cards it is the Id read first from each row.
    /// </summary>
    public class Card_CardModel : LocalModelBase<int, Card_Card> { protected override int GetId(Card_Card bean) { return bean.Id; } }
    public class GameConfig_GameConfigModel : LocalModelBase<int, GameConfig_GameConfig> { protected override int GetId(GameConfig_GameConfig bean) { return bean.Id; } }
    public class HallRoomConfig_HallRoomConfigModel : LocalModelBase<int, HallRoomConfig_HallRoomConfig> { protected override int GetId(HallRoomConfig_HallRoomConfig bean) { return bean.Id; } }
    public class Guide_GuideModel : LocalModelBase<int, Guide_Guide> { protected override int GetId(Guide_Guide bean) { return bean.Id; } }
    public class Item_ItemModel : LocalModelBase<int, Item_Item> { protected override int GetId(Item_Item bean) { return bean.Id; } }
    /// <summary>
    /// This table is the only one keyed by a string Id; every other model here is keyed by int.
    /// </summary>
    public class LocalString_ChineseSimpleModel : LocalModelBase<string, LocalString_ChineseSimple> { protected override string GetId(LocalString_ChineseSimple bean) { return bean.Id; } }
    public class Mission_MissionModel : LocalModelBase<int, Mission_Mission> { protected override int GetId(Mission_Mission bean) { return bean.Id; } }
    public class ProductPrice_ProductPriceModel : LocalModelBase<int, ProductPrice_ProductPrice> { protected override int GetId(ProductPrice_ProductPrice bean) { return bean.Id; } }
    public class RandomName_FamilyModel : LocalModelBase<int, RandomName_Family> { protected override int GetId(RandomName_Family bean) { return bean.Id; } }
    public class RandomName_FirstModel : LocalModelBase<int, RandomName_First> { protected override int GetId(RandomName_First bean) { return bean.Id; } }
    public class SceneEffect_SceneEffectModel : LocalModelBase<int, SceneEffect_SceneEffect> { protected override int GetId(SceneEffect_SceneEffect bean) { return bean.Id; } }
    public class Shop_PromotionModel : LocalModelBase<int, Shop_Promotion> { protected override int GetId(Shop_Promotion bean) { return bean.Id; } }
    public class Shop_SalePackageModel : LocalModelBase<int, Shop_SalePackage> { protected override int GetId(Shop_SalePackage bean) { return bean.Id; } }
    public class Shop_ShelfModel : LocalModelBase<int, Shop_Shelf> { protected override int GetId(Shop_Shelf bean) { return bean.Id; } }
    public class Shop_ShopModel : LocalModelBase<int, Shop_Shop> { protected override int GetId(Shop_Shop bean) { return bean.Id; } }
    public class Sound_SoundModel : LocalModelBase<int, Sound_Sound> { protected override int GetId(Sound_Sound bean) { return bean.Id; } }
    public class Strategy_StrategyModel : LocalModelBase<int, Strategy_Strategy> { protected override int GetId(Strategy_Strategy bean) { return bean.Id; } }
    /// <summary>
    /// Keyed by the row Id only. GameConfigId, TriggerType and the other match fields are not keys.
    /// </summary>
    public class Trigger_TriggerModel : LocalModelBase<int, Trigger_Trigger> { protected override int GetId(Trigger_Trigger bean) { return bean.Id; } }
    public class Competition_DistributionBonusOfFixedModel : LocalModelBase<int, Competition_DistributionBonusOfFixed> { protected override int GetId(Competition_DistributionBonusOfFixed bean) { return bean.Id; } }
}
