using System;
using System.Collections.Generic;
using LocalModels.Model;

namespace LocalModels
{
    /// <summary>
    /// Hands out the table models. Each table is loaded from its text file on first use and kept.
    /// </summary>
    public class LocalModelManager
    {
        /// <summary>
        /// Created when the type initializes, so Instance is never null.
        /// </summary>
        private static readonly LocalModelManager ms_instance = new LocalModelManager();
        /// <summary>
        /// One model per model type. The key is typeof(T), which is why the cast in GetModel always
        /// matches.
        /// </summary>
        private Dictionary<Type, object> m_models = new Dictionary<Type, object>();

        public static LocalModelManager Instance
        {
            get { return ms_instance; }
        }

        /// <summary>
        /// Loads a table on its first request only. The model is stored only after load returns, so
        /// a load that throws caches nothing and the next call tries again.
        /// </summary>
        private T GetModel<T>(Action<T> load) where T : new()
        {
            object model;
            if (!m_models.TryGetValue(typeof(T), out model))
            {
                T newModel = new T();
                load(newModel);
                m_models[typeof(T)] = newModel;
                model = newModel;
            }
            return (T)model;
        }

        /// <summary>
        /// The first call to each getter pays for reading the table file. Later calls return the
        /// same instance.
        /// </summary>
        public Grade_GradeModel GetGrade_GradeModelInstance() { return GetModel<Grade_GradeModel>(p => p.Load()); }
        public Card_CardModel GetCard_CardModelInstance() { return GetModel<Card_CardModel>(p => p.Load()); }
        public GameConfig_GameConfigModel GetGameConfig_GameConfigModelInstance() { return GetModel<GameConfig_GameConfigModel>(p => p.Load()); }
        public HallRoomConfig_HallRoomConfigModel GetHallRoomConfig_HallRoomConfigModelInstance() { return GetModel<HallRoomConfig_HallRoomConfigModel>(p => p.Load()); }
        public Guide_GuideModel GetGuide_GuideModelInstance() { return GetModel<Guide_GuideModel>(p => p.Load()); }
        public Item_ItemModel GetItem_ItemModelInstance() { return GetModel<Item_ItemModel>(p => p.Load()); }
        /// <summary>
        /// Start calls this one early so the strings are in memory before the first view opens.
        /// </summary>
        public LocalString_ChineseSimpleModel GetLocalString_ChineseSimpleModelInstance() { return GetModel<LocalString_ChineseSimpleModel>(p => p.Load()); }
        public Mission_MissionModel GetMission_MissionModelInstance() { return GetModel<Mission_MissionModel>(p => p.Load()); }
        public ProductPrice_ProductPriceModel GetProductPrice_ProductPriceModelInstance() { return GetModel<ProductPrice_ProductPriceModel>(p => p.Load()); }
        public RandomName_FamilyModel GetRandomName_FamilyModelInstance() { return GetModel<RandomName_FamilyModel>(p => p.Load()); }
        public RandomName_FirstModel GetRandomName_FirstModelInstance() { return GetModel<RandomName_FirstModel>(p => p.Load()); }
        public SceneEffect_SceneEffectModel GetSceneEffect_SceneEffectModelInstance() { return GetModel<SceneEffect_SceneEffectModel>(p => p.Load()); }
        public Shop_PromotionModel GetShop_PromotionModelInstance() { return GetModel<Shop_PromotionModel>(p => p.Load()); }
        public Shop_SalePackageModel GetShop_SalePackageModelInstance() { return GetModel<Shop_SalePackageModel>(p => p.Load()); }
        public Shop_ShelfModel GetShop_ShelfModelInstance() { return GetModel<Shop_ShelfModel>(p => p.Load()); }
        public Shop_ShopModel GetShop_ShopModelInstance() { return GetModel<Shop_ShopModel>(p => p.Load()); }
        public Sound_SoundModel GetSound_SoundModelInstance() { return GetModel<Sound_SoundModel>(p => p.Load()); }
        public Strategy_StrategyModel GetStrategy_StrategyModelInstance() { return GetModel<Strategy_StrategyModel>(p => p.Load()); }
        public Trigger_TriggerModel GetTrigger_TriggerModelInstance() { return GetModel<Trigger_TriggerModel>(p => p.Load()); }
        public Competition_DistributionBonusOfFixedModel GetCompetition_DistributionBonusOfFixedModelInstance() { return GetModel<Competition_DistributionBonusOfFixedModel>(p => p.Load()); }
    }
}
