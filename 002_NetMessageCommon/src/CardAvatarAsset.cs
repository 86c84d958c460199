using UnityEngine;
using NetMessageCommon;

/// <summary>
/// One card on the table (the InScene/Card object): its hand form (child PG_CardInHand) and capture
/// form (child PG_CardInCapture), the anchor it sits on, its face, pose, visibility and shadows, its
/// moves between anchors, and the clips of a normal attack, played by its manual animation helper.
/// Each attack clip that ends raises the next step of the attack on the table (GameTableInScene).
/// </summary>
public class CardAvatarAsset : MonoBehaviour
{
    private const float MOVE_TIME = 0.3f;
    private const float EFFECT_TIME = 2.0f;

    public ManualAnimationHelper m_manualAnimationHelper;

    private CommonCardInfo m_cardInfo;
    private CardAvatarInHand m_cardAvatarInHand;
    private CardAvatarInCapture m_cardAvatarInCapture;
    private GameObject m_effectAnchor;
    private CardAnchor m_cardAnchor;
    private CardMoveInfo m_cardMoveInfo;
    private CardPositionType m_showCardPositionType;
    private bool m_isShowFace = true;
    private bool m_hideCardFaceForce;
    private bool m_isStandUp;
    private bool m_isHide;
    private bool m_isStaticShadow;
    private bool m_isRealTimeShadow;
    private CardMoveInfo m_movingInfo;
    private float m_moveTime;

    public CommonCardInfo CardInfo
    {
        get { return m_cardInfo; }
    }

    public CardAnchor CardAnchor
    {
        get { return m_cardAnchor; }
        set { m_cardAnchor = value; }
    }

    /// <summary>
    /// The move that MoveTo plays.
    /// </summary>
    public CardMoveInfo CardMoveInfo
    {
        get { return m_cardMoveInfo; }
        set { m_cardMoveInfo = value; }
    }

    public CardPositionType ShowCardPositionType
    {
        get { return m_showCardPositionType; }
    }

    public bool IsStaticShadow
    {
        get { return m_isStaticShadow; }
    }

    public bool IsRealTimeShadow
    {
        get { return m_isRealTimeShadow; }
    }

    /// <summary>
    /// While false, a card that a clip has moved is put back on its anchor when the clip ends.
    /// </summary>
    public bool MoveXYWithAnimation { get; set; }

    /// <summary>
    /// Mirrors the following clips (the right-hand card of a normal attack).
    /// </summary>
    public bool AnimationReversal { get; set; }

    /// <summary>
    /// Builds the two forms on the children of the card object; the object is named after the
    /// card's transfer id, so an animation event on it leads back to this card.
    /// </summary>
    public void Init(CommonCardInfo cardInfo, GameObject go)
    {
        m_cardInfo = cardInfo;
        go.name = "Card" + cardInfo.cardTransferId;
        m_cardAvatarInHand = GameUtil.FindGameObjectByName(go, "PG_CardInHand").AddComponent<CardAvatarInHand>();
        m_cardAvatarInHand.Init(cardInfo.cardTransferId);
        m_cardAvatarInCapture = GameUtil.FindGameObjectByName(go, "PG_CardInCapture").AddComponent<CardAvatarInCapture>();
        m_cardAvatarInCapture.Init(cardInfo.cardTransferId);
        m_effectAnchor = GameUtil.FindGameObjectByName(go, "PG_EffectAnchor");
        m_manualAnimationHelper = go.AddComponent<ManualAnimationHelper>();
        m_manualAnimationHelper.m_manualAnimation = new ManualAnimation(go.GetComponent<Animation>(), OnAnimationOver);
    }

    public void SetCommonCardInfo(CommonCardInfo cardInfo)
    {
        m_cardInfo = cardInfo;
        m_cardAvatarInHand.SetData(cardInfo);
        m_cardAvatarInCapture.SetData(cardInfo);
    }

    /// <summary>
    /// A captured card shows its capture form; every other position shows the hand form.
    /// </summary>
    public void Show(CardPositionType cardPositionType)
    {
        m_showCardPositionType = cardPositionType;
        RefreshVisible();
    }

    public CardAvatar GetCurrentShowCardAvatar()
    {
        if (m_showCardPositionType == CardPositionType.Capture)
        {
            return m_cardAvatarInCapture;
        }
        return m_cardAvatarInHand;
    }

    public void HideCard(bool hide)
    {
        m_isHide = hide;
        RefreshVisible();
    }

    private void RefreshVisible()
    {
        bool isCapture = m_showCardPositionType == CardPositionType.Capture;
        m_cardAvatarInHand.gameObject.SetActive(!m_isHide && !isCapture);
        m_cardAvatarInCapture.gameObject.SetActive(!m_isHide && isCapture);
    }

    /// <summary>
    /// Turns the face up or down; while the face is hidden by force it stays down.
    /// </summary>
    public void ShowFace(bool show)
    {
        m_isShowFace = show;
        RefreshPose();
    }

    /// <summary>
    /// Hides the face whatever ShowFace asks; releasing it shows the face ShowFace asked for last.
    /// </summary>
    public void SetHideCardFaceForce(bool hide)
    {
        m_hideCardFaceForce = hide;
        RefreshPose();
    }

    /// <summary>
    /// Stands the card on its edge, as in the dealer's pile.
    /// </summary>
    public void LetItStandUp()
    {
        m_isStandUp = true;
        RefreshPose();
    }

    public void RestoreItLieDown()
    {
        m_isStandUp = false;
        RefreshPose();
    }

    private void RefreshPose()
    {
        bool faceUp = m_isShowFace && !m_hideCardFaceForce;
        transform.localEulerAngles = new Vector3(m_isStandUp ? -90f : 0f, 0f, faceUp ? 0f : 180f);
    }

    /// <summary>
    /// The static shadow is the anchor's shadow under the card, the real-time one the card's own.
    /// </summary>
    public void TurnOnOffShadow(bool staticShadow, bool realTimeShadow)
    {
        m_isStaticShadow = staticShadow;
        m_isRealTimeShadow = realTimeShadow;
        if (m_cardAnchor != null)
        {
            m_cardAnchor.TurnOnOffStaticShadow(staticShadow);
        }
        m_cardAvatarInHand.TurnOnOffRealtimeShadow(realTimeShadow);
        m_cardAvatarInCapture.TurnOnOffRealtimeShadow(realTimeShadow);
    }

    public void TurnOnOffCanSelect(bool onOff)
    {
        m_cardAvatarInHand.TurnOnOffCanSelect(onOff);
        m_cardAvatarInCapture.TurnOnOffCanSelect(onOff);
    }

    public void ShowHighlightForSelected(bool isHighlight)
    {
        m_cardAvatarInHand.ShowHighlightForSelected(isHighlight);
    }

    /// <summary>
    /// Points the effect anchor to the left (the left-hand card) or mirrors it to the right.
    /// </summary>
    public void TurnEffectAnchorsDirection(bool isLeft)
    {
        m_effectAnchor.transform.localScale = new Vector3(isLeft ? 1f : -1f, 1f, 1f);
    }

    public void Destory()
    {
        m_movingInfo = null;
        m_cardAvatarInHand.DestoryAvatar();
        m_cardAvatarInCapture.DestoryAvatar();
        Destroy(gameObject);
    }

    #region move
    /// <summary>
    /// Flies the card from CardMoveInfo's source to its anchor in MOVE_TIME seconds, then lays it on
    /// the anchor as the target position shows it and sends PLAY_CARD_ANIMATION_DEALER_MOVED_OVER
    /// with the move. A move still flying is finished first.
    /// </summary>
    public void MoveTo()
    {
        if (m_movingInfo != null)
        {
            FinishMove();
        }
        m_movingInfo = m_cardMoveInfo;
        m_moveTime = 0;
        transform.SetParent(null, true);
        transform.position = m_movingInfo.m_fromPos;
        HideCard(false);
        ShowFace(m_movingInfo.m_sourcePositionShowFace);
    }

    void Update()
    {
        if (m_movingInfo == null)
        {
            return;
        }
        m_moveTime += Time.deltaTime;
        if (m_moveTime >= MOVE_TIME)
        {
            FinishMove();
            return;
        }
        float t = m_moveTime / MOVE_TIME;
        Vector3 from = m_movingInfo.m_fromPos;
        Vector3 to = m_movingInfo.m_toPos;
        transform.position = new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, from.z + (to.z - from.z) * t);
    }

    private void FinishMove()
    {
        CardMoveInfo cardMoveInfo = m_movingInfo;
        m_movingInfo = null;
        // The card may have been shifted to another anchor while it flew.
        CardAnchor cardAnchor = m_cardAnchor != null ? m_cardAnchor : cardMoveInfo.m_targetCardAnchor;
        Show(cardMoveInfo.m_targetCardPositionType);
        TurnOnOffShadow(false, false);
        transform.SetParent(cardAnchor.Anchor.transform);
        transform.position = cardAnchor.Anchor.transform.position;
        transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        if (cardMoveInfo.m_targetCardPositionType == CardPositionType.Dealer)
        {
            LetItStandUp();
        }
        else
        {
            RestoreItLieDown();
            TurnOnOffShadow(true, false);
            ShowFace(cardMoveInfo.m_targetPositionShowFace);
        }
        HideCard(cardMoveInfo.m_targetCardPositionType == CardPositionType.Rubbish);
        GameUtil.DispatchEvent(EventId.PLAY_CARD_ANIMATION_DEALER_MOVED_OVER, cardMoveInfo);
    }
    #endregion

    #region clips
    public void RunAnimationCardBackToCardFace()
    {
        m_manualAnimationHelper.m_manualAnimation.runAnimation("CardBackFaceRoll");
    }

    /// <summary>
    /// The attacker's template does not change the clip.
    /// </summary>
    public void RunAnimationCardFaceAttacked(int attackerCardTemplateId)
    {
        m_manualAnimationHelper.m_manualAnimation.runAnimation("CardFaceFaceAttacked");
    }

    /// <summary>
    /// bothSide: a draw, where both cards strike.
    /// </summary>
    public void RunAnimationCardFaceAttack(bool bothSide = false)
    {
        m_manualAnimationHelper.m_manualAnimation.runAnimation(bothSide ? "CardFaceFaceNormalAttackBothSide" : "CardFaceFaceNormalAttack");
    }

    public void RunAnimationCardFacePassiveSkillStart()
    {
        m_manualAnimationHelper.m_manualAnimation.runAnimation("CardFaceFacePassiveSkillStart");
    }

    /// <summary>
    /// The skill user's template does not change the clip.
    /// </summary>
    public void RunAnimationCardFacePassiveSkillAttacked(int passiveSkillCardTemplateId)
    {
        m_manualAnimationHelper.m_manualAnimation.runAnimation("CardFaceFacePassiveSkillAttacked");
    }

    public void RunAnimationCardFaceSelected()
    {
        m_manualAnimationHelper.m_manualAnimation.runAnimation("CardFaceFaceSelected");
    }

    public void RunAnimationCardFaceUnSelected()
    {
        m_manualAnimationHelper.m_manualAnimation.runAnimation("CardFaceFaceUnSelected");
    }

    /// <summary>
    /// The steps of a normal attack, each raised when the clip before it ends: the attacker turns
    /// its face up, the defender (none in a draw) is struck, then the attack effects (the strategy
    /// card's only when one is on the table, the passive skill's only when one is used) and the
    /// strike, then the passive skill, whose end releases the table.
    /// </summary>
    private void OnAnimationOver(string clipName)
    {
        if (!MoveXYWithAnimation && m_cardAnchor != null && m_movingInfo == null)
        {
            transform.position = m_cardAnchor.Anchor.transform.position;
        }
        GameTableInScene gameTableInScene = GameUtil.GetGameTableInScene();
        NormalAttackResultInfo info = gameTableInScene.NormalAttackResultInfo;
        if (info == null)
        {
            return;
        }
        switch (clipName)
        {
            case "CardBackFaceRoll":
                ShowFace(true);
                if (info.cardAvatarAssetDefender != null)
                {
                    GameUtil.DispatchEvent(EventId.ANIMATION_NORMAL_ATTACK_CARD_BACK_TO_CARD_FACE_OVER);
                }
                else
                {
                    DispatchAttackEffects(gameTableInScene, info);
                }
                break;
            case "CardFaceFaceAttacked":
                DispatchAttackEffects(gameTableInScene, info);
                break;
            case "CardFaceFaceNormalAttack":
                GameUtil.DispatchEvent(EventId.ANIMATION_PASSIVE_SKILL_START);
                break;
            case "CardFaceFaceNormalAttackBothSide":
                // Both cards play it; the attacker's end goes on.
                if (info.cardAvatarAssetAttacker == this)
                {
                    GameUtil.DispatchEvent(EventId.ANIMATION_PASSIVE_SKILL_START);
                }
                break;
            case "CardFaceFacePassiveSkillStart":
                GameUtil.DispatchEvent(EventId.ANIMATION_PASSIVE_SKILL_START_COMPLITE);
                break;
            case "CardFaceFacePassiveSkillAttacked":
                GameUtil.DispatchEvent(EventId.ANIMATION_PASSIVE_SKILL_END);
                break;
        }
    }

    private void DispatchAttackEffects(GameTableInScene gameTableInScene, NormalAttackResultInfo info)
    {
        GameUtil.DispatchEvent(EventId.ANIMATION_ATTACK_START);
        if (gameTableInScene.StrategyCardItemList[0].CardAvatarAsset != null)
        {
            GameUtil.DispatchEvent(EventId.ANIMATION_NORMAL_ATTACK_SKILL_START);
        }
        if (info.cardAvatarAssetUsePassiveSkill != null)
        {
            GameUtil.DispatchEvent(EventId.ANIMATION_NORMAL_ATTACK_PASSIVE_SKILL_START);
        }
        GameUtil.DispatchEvent(EventId.ANIMATION_ATTACK_SUCCESSFUL);
    }
    #endregion

    #region effects
    public void PlayAnimationCardFaceNormalAttackEffect()
    {
        if (GetCurrentShowCardAvatar().CardTemplate != null)
        {
            PlayAnimationCardFaceEffect(GetCurrentShowCardAvatar().CardTemplate.AnimationCardFaceNormalAttackEffect);
        }
    }

    public void PlayAnimationCardFaceUseSkillEffect()
    {
        if (GetCurrentShowCardAvatar().CardTemplate != null)
        {
            PlayAnimationCardFaceEffect(GetCurrentShowCardAvatar().CardTemplate.AnimationCardFaceUseSkillEffect);
        }
    }

    public void PlayAnimationCardFaceUsePassiveSkillEffect()
    {
        if (GetCurrentShowCardAvatar().CardTemplate != null)
        {
            PlayAnimationCardFaceEffect(GetCurrentShowCardAvatar().CardTemplate.AnimationCardFaceUsePassiveSkillEffect);
        }
    }

    /// <summary>
    /// Plays the effect prefab on the card's effect anchor, following the card, for EFFECT_TIME
    /// seconds; an empty path (a card without that effect) plays nothing.
    /// </summary>
    public void PlayAnimationCardFaceEffect(string effectPath)
    {
        if (string.IsNullOrEmpty(effectPath))
        {
            return;
        }
        GameUtil.PlayEffect(m_effectAnchor, effectPath, true, EFFECT_TIME);
    }
    #endregion
}
