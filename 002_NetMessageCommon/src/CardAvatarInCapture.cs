/*
 * Draws a card lying on the battlefield as a capture. OnSetCommonCardInfo finds the front mesh
 * under AvatarRoot, has a FaceBoardAvatarHelper texture it for the Capture position, and finds the
 * can-select marker. The shadow and can-select toggles then act on those found objects, so they
 * depend on that setup having run.
 */
using System.Collections.Generic;
using UnityEngine;
using CommonDll;


/// <summary>
/// 战场
/// 剧本模式
/// 导出的牌模板
/// 
/// 注意：  
/// 这里采用的并不是通过修改shared value来更新贴图。
/// 这里采用的是直接替换当前材质的贴图。若在unity inspector面板中运行程序更新贴图会无法看到更新后的，若需要更新贴图直接修改完Material材质保存后，直接显示。
/// </summary>
public class CardAvatarInCapture : CardAvatar
{
    protected override void OnInit(int avatarId)
    {
    }

    protected override void OnSetCommonCardInfo()
    {
        m_faceBoardAvatarHelper = new FaceBoardAvatarHelper();
        m_avatarFront = GameUtil.FindGameObjectByName(AvatarRoot, "PG_Front");
        m_faceBoardAvatarHelper.SetData(CardTemplate, m_avatarFront, NetMessageCommon.CardPositionType.Capture, m_cardTPFrameInfos);

        // 未选中状态显示
        m_canSelect = GameUtil.FindGameObjectByName(AvatarRoot, "PG_CanSelect");
    }

    protected override void OnDestroyAvatar()
    {
    }

    protected override void OnTurnOnOffRealtimeShadow(bool onOff)
    {
        // 正面。设置实时阴影
        if (!m_avatarFront)
        {
            return;
        }
        if (GameUtil.GetProjectorShadow() != null)
        {
            // With a projector shadow present, shadows are switched by moving the front between
            // layer 8 and layer 0; otherwise the mesh renderer's own cast mode is switched.
            m_avatarFront.layer = onOff ? 8 : 0;
        }
        else
        {
            var meshRenderer = m_avatarFront.GetComponent<MeshRenderer>();
            meshRenderer.shadowCastingMode = onOff ? UnityEngine.Rendering.ShadowCastingMode.On : UnityEngine.Rendering.ShadowCastingMode.Off;
        }
    }

    protected override void OnTurnOnOffCanSelect(bool onOff)
    {
        m_canSelect.SetActive(onOff);
    }

    #region helper

    /// <summary>
    /// Static, so one list is shared by every capture avatar; it is only passed through to the
    /// face-board helper.
    /// </summary>
    protected static List<TPFrameInfo> m_cardTPFrameInfos;

    private GameObject m_avatarFront;

    private FaceBoardAvatarHelper m_faceBoardAvatarHelper;
    private GameObject m_canSelect;

    #endregion
}
