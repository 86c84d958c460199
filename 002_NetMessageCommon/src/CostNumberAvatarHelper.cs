/*
 * Shows a cost number only for strategy cards. The cost comes from the strategy table entry named
 * by the template's StrategyId and is drawn as a NumberInScene atlas frame. Other cards hide the
 * object, and a null template leaves it untouched.
 */
using UnityEngine;

public class CostNumberAvatarHelper
{
    private LocalModels.Bean.Card_Card m_cardTemplate;
    private GameObject m_objRoot;

    public CostNumberAvatarHelper()
    {
    }

    public void SetData(LocalModels.Bean.Card_Card cardTemplate, GameObject objRoot)
    {
        if (cardTemplate == null)
        {
            return;
        }
        m_cardTemplate = cardTemplate;
        m_objRoot = objRoot;
        int cost = -1;
        // 不显示（没有消耗：布阵、转生、出兵等不受空间影响的行为全部不显示）
        if (cardTemplate.StrategyId > 0)
        {
            LocalModels.Bean.Strategy_Strategy strategy_Strategy = LocalModels.LocalModelManager.Instance.GetStrategy_StrategyModelInstance().GetElementById(m_cardTemplate.StrategyId);
            cost = strategy_Strategy.StrategyCost;
            m_objRoot.SetActive(true);
            // The frame is looked up by the cost's decimal text, e.g. StrategyCost 3 selects the
            // frame named "3".
            var frame = Singleton<TPFrameManager>.getSingleton().GetTPFrameInfoBySourceResourceName(TPFrameName.NumberInScene, cost.ToString());
            Singleton<TPFrameManager>.getSingleton().SetTexture(m_objRoot.GetComponent<MeshRenderer>().material, frame);
        }
        else
        {
            m_objRoot.SetActive(false);
        }
    }

    public void Destroy()
    {
        m_objRoot = null;
    }
}
