/*
 * Shows the board for a card's passive skill or strategy, picking an atlas frame named by the id;
 * cards with neither are hidden, and a null template changes nothing.
 */
using UnityEngine;

public class PassiveSkillOrStrategyBoardAvatarHelper
{
    private LocalModels.Bean.Card_Card m_cardTemplate;
    private GameObject m_objRoot;

    public PassiveSkillOrStrategyBoardAvatarHelper()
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

        TPFrameInfo frame;
        // A positive PassiveSkillId wins over StrategyId; e.g. PassiveSkillId 0 with StrategyId 4
        // takes frame "4" from the strategy atlas.
        if (cardTemplate.PassiveSkillId > 0)
        {
            frame = Singleton<TPFrameManager>.getSingleton().GetTPFrameInfoBySourceResourceName(TPFrameName.PassiveSkillBoardInScene, cardTemplate.PassiveSkillId.ToString());
        }
        else if (cardTemplate.StrategyId > 0)
        {
            frame = Singleton<TPFrameManager>.getSingleton().GetTPFrameInfoBySourceResourceName(TPFrameName.StrategyBoardInScene, cardTemplate.StrategyId.ToString());
        }
        else
        {
            objRoot.SetActive(false);
            return;
        }
        objRoot.SetActive(true);
        // If no frame is found the board is still shown, with its current texture kept.
        if (frame!=null)
        {
            Singleton<TPFrameManager>.getSingleton().SetTexture(m_objRoot.GetComponent<MeshRenderer>().material,frame);
        }
    }

    public void Destroy()
    {
        m_objRoot = null;
    }
}
