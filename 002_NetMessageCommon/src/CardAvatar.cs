/*
 * Base for card avatars: OnSetData takes a CommonCardInfo, resolves its card template from the
 * local model table and then lets the subclass react through OnSetCommonCardInfo. Clicks, long
 * clicks and releases become local events carrying the card's transfer id. The shadow and
 * selection switches store their flag first and then call an abstract hook, so the subclass can
 * read the new value through IsStaticShadow or IsCanSelect.
 */
using UnityEngine;
using System.Collections.Generic;
using LocalModels.Bean;
using NetMessageCommon;



public abstract class CardAvatar : Avatar
{
    protected CardAvatar()
    {
    }

    public CommonCardInfo CardInfo
    {
        get
        {
            return m_cardInfo;
        }
    }

    public Card_Card CardTemplate
    {
        get
        {
            return m_cardTemplate;
        }
    }

    public bool IsStaticShadow
    {
        get
        {
            return m_IsStaticShadow;
        }
    }

    public bool IsCanSelect
    {
        get
        {
            return m_IsCanSelect;
        }
    }

    protected override void OnSetData(object data)
    {
        m_cardInfo = data as CommonCardInfo;
        // A template id of -1 means no template, and CardTemplate is then null; otherwise the
        // template comes from the Card_Card table by id.
        if (CardInfo.cardTemplateId == -1)
        {
            m_cardTemplate = null;
        }
        else
        {
            m_cardTemplate = LocalModels.LocalModelManager.Instance.GetCard_CardModelInstance().GetElementById(CardInfo.cardTemplateId);
        }

        // Runs last, so the subclass hook sees both CardInfo and CardTemplate already set.
        OnSetCommonCardInfo();
    }

    protected override void OnClickAvatar()
    {
        LogUtil.Info("click CardAvatar TransferId = " + CardInfo.cardTransferId + " TemplateId = " + CardInfo.cardTemplateId);
        GameUtil.DispatchEvent((int)LocalMessageType.ClickCardAvatar, CardInfo.cardTransferId);
    }

    protected override void OnLongClickAvatar()
    {
        LogUtil.Info("long click CardAvatar TransferId = " + CardInfo.cardTransferId + " TemplateId = " + CardInfo.cardTemplateId);
        GameUtil.DispatchEvent((int)LocalMessageType.LongClickCardAvatar, CardInfo.cardTransferId);
    }

    protected override void OnLongClickAvatarRelease()
    {
        LogUtil.Info("long click release CardAvatar TransferId = " + CardInfo.cardTransferId + " TemplateId = " + CardInfo.cardTemplateId);
        GameUtil.DispatchEvent((int)LocalMessageType.LongClickReleaseCardAvatar, CardInfo.cardTransferId);
    }

    /// <summary>
    /// 打开和关闭自身默认开启的组
    /// </summary>
    /// <param name="show"></param>
    public void TurnOnOffGaget(bool show)
    {
        // The collected objects must contain a "Gaget" entry; a missing key makes the dictionary
        // indexer throw.
        Dictionary<string, GameObject> goDict = GameUtil.collectAllGameObjects(gameObject);
        goDict["Gaget"].SetActive(show);
    }

    /// <summary>
    /// 打开和关闭卡牌实时阴影的显示/隐藏
    /// </summary>
    /// <param name="onOff"></param>
    public void TurnOnOffRealtimeShadow(bool onOff)
    {
        // The flag is the inverse of the argument: turning real-time shadow on (true) sets
        // IsStaticShadow to false.
        m_IsStaticShadow = !onOff;

        OnTurnOnOffRealtimeShadow(onOff);
    }

    /// <summary>
    /// 打开和关闭卡牌能被选择的点击事件
    /// </summary>
    /// <param name="onOff"></param>
    public void TurnOnOffCanSelect(bool onOff)
    {
        m_IsCanSelect = onOff;

        OnTurnOnOffCanSelect(onOff);
    }

    protected abstract void OnSetCommonCardInfo();

    protected abstract void OnTurnOnOffRealtimeShadow(bool onOff);

    protected abstract void OnTurnOnOffCanSelect(bool onOff);

    /// <summary>
    /// Starts true, so a card counts as static-shadowed until TurnOnOffRealtimeShadow(true) is
    /// called.
    /// </summary>
    protected bool m_IsStaticShadow = true;

    private NetMessageCommon.CommonCardInfo m_cardInfo;
    private LocalModels.Bean.Card_Card m_cardTemplate;

    protected bool m_IsCanSelect;
}
