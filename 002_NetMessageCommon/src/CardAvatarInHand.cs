/*
 * Draws a card held in hand. OnInit caches the part objects found by name under AvatarRoot.
 * OnSetCommonCardInfo then builds one helper per part, hands each the card template and its
 * object, and also finds the front and back meshes. OnDestroyAvatar releases the helpers and
 * cached references, and the toggles act on the cached objects, so OnInit must run before the
 * others.
 */
using System.Collections.Generic;
using UnityEngine;
using CommonDll;


/// <summary>
/// 手牌
/// 剧本模式
/// 导出的牌模板
/// 
/// 注意：  
/// 这里采用的并不是通过修改shared value来更新贴图。
/// 这里采用的是直接替换当前材质的贴图。若在unity inspector面板中运行程序更新贴图会无法看到更新后的，若需要更新贴图直接修改完Material材质保存后，直接显示。
/// </summary>
public class CardAvatarInHand : CardAvatar
{
    protected override void OnInit(int avatarId)
    {
        m_objAttackNum = GameUtil.FindGameObjectByName(AvatarRoot, "PG_AttackNum");
        m_objClassBoard = GameUtil.FindGameObjectByName(AvatarRoot, "PG_ClassBoard");
        m_objPassiveSkillOrStrategyBoardAvatarHelper = GameUtil.FindGameObjectByName(AvatarRoot, "PG_PassiveSkillOrStrategyBoard");
        m_objCostNumber = GameUtil.FindGameObjectByName(AvatarRoot, "PG_CostNum");
        m_canSelect = GameUtil.FindGameObjectByName(AvatarRoot, "PG_CanSelect");
        m_selectedHighlight = GameUtil.FindGameObjectByName(AvatarRoot, "PG_SelectedHighlight");
    }

    protected override void OnSetCommonCardInfo()
    {
        // 牌面，牌背
        if (CardTemplate != null)
        {
            m_attackNumberAvatarHelper = new NumberAvatarHelper();
            m_attackNumberAvatarHelper.SetDataByTpFrame(CardInfo.ATK, m_objAttackNum, TPFrameName.NumberInScene);
        }
        // The other helpers are always created and given the template even when it is null; each
        // returns early on a null template, leaving its object as the prefab had it.
        m_classBoardAvatarHelper = new ClassBoardAvatarHelper();
        m_classBoardAvatarHelper.SetData(CardTemplate, m_objClassBoard);

        m_passiveSkillOrStrategyBoardAvatarHelper = new PassiveSkillOrStrategyBoardAvatarHelper();
        m_passiveSkillOrStrategyBoardAvatarHelper.SetData(CardTemplate, m_objPassiveSkillOrStrategyBoardAvatarHelper);

        m_costNumberAvatarHelper = new CostNumberAvatarHelper();
        m_costNumberAvatarHelper.SetData(CardTemplate, m_objCostNumber);

        m_faceBoardAvatarHelper = new FaceBoardAvatarHelper();
        m_avatarFront = GameUtil.FindGameObjectByName(AvatarRoot, "PG_Front");
        m_avatarBack = GameUtil.FindGameObjectByName(AvatarRoot, "PG_Back");
        // InHand selects the hand face frame and the material whose name contains
        // PG_MTR_CardFront.
        m_faceBoardAvatarHelper.SetData(CardTemplate, m_avatarFront, NetMessageCommon.CardPositionType.InHand, m_cardTPFrameInfos);
    }

    protected override void OnDestroyAvatar()
    {
        // Only the attack helper can be null here, since it alone is created conditionally; the
        // rest assume OnSetCommonCardInfo has run.
        if (m_attackNumberAvatarHelper != null)
        {
            m_attackNumberAvatarHelper.Destroy();
        }
        m_classBoardAvatarHelper.Destroy();
        m_passiveSkillOrStrategyBoardAvatarHelper.Destroy();
        m_costNumberAvatarHelper.Destroy();

        // Only the references are cleared; the GameObjects themselves are not destroyed here.
        m_selectedHighlight = null;

        m_canSelect = null;
        m_objCostNumber = null;
        m_objClassBoard = null;
        m_objAttackNum = null;
    }

    protected override void OnTurnOnOffRealtimeShadow(bool onOff)
    {
        // 正面。设置实时阴影
        if (!m_avatarFront)
        {
            return;
        }
        // Both faces must exist; if either is missing, neither face's shadow is changed.
        if (!m_avatarBack)
        {
            return;
        }
        // Under a projector shadow both faces move to layer 8 or layer 0 together; otherwise each
        // face's renderer cast mode is set.
        if (GameUtil.GetProjectorShadow() != null)
        {
            m_avatarFront.layer = onOff ? 8 : 0;
            m_avatarBack.layer = onOff ? 8 : 0;
        }
        else
        {
            var meshRenderer = m_avatarFront.GetComponent<MeshRenderer>();
            meshRenderer.shadowCastingMode = onOff ? UnityEngine.Rendering.ShadowCastingMode.On : UnityEngine.Rendering.ShadowCastingMode.Off;
            var meshRenderer2 = m_avatarBack.GetComponent<MeshRenderer>();
            meshRenderer2.shadowCastingMode = onOff ? UnityEngine.Rendering.ShadowCastingMode.On : UnityEngine.Rendering.ShadowCastingMode.Off;
        }
    }

    protected override void OnTurnOnOffCanSelect(bool onOff)
    {
        m_canSelect.SetActive(onOff);
    }

    public void ShowHighlightForSelected(bool isHighlight)
    {
        m_selectedHighlight.SetActive(isHighlight);
    }

    #region helper

    /// <summary>
    /// Static and shared by all hand avatars; passed unchanged to the face-board helper.
    /// </summary>
    protected static List<TPFrameInfo> m_cardTPFrameInfos;

    NumberAvatarHelper m_attackNumberAvatarHelper;
    ClassBoardAvatarHelper m_classBoardAvatarHelper;
    PassiveSkillOrStrategyBoardAvatarHelper m_passiveSkillOrStrategyBoardAvatarHelper;
    CostNumberAvatarHelper m_costNumberAvatarHelper;
    
    private GameObject m_objAttackNum;
    private GameObject m_objClassBoard;
    private GameObject m_objPassiveSkillOrStrategyBoardAvatarHelper;
    private GameObject m_objCostNumber;
    private GameObject m_avatarFront;
    private GameObject m_avatarBack;

    private FaceBoardAvatarHelper m_faceBoardAvatarHelper;
    private GameObject m_canSelect;
    private GameObject m_selectedHighlight;

    #endregion
}
