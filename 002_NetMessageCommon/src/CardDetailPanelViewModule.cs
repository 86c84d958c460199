/*
 * Shows an enlarged face of one card. A SHOW_PROMPT event carries a card transfer id, which the
 * scene's game table resolves to a template id. The view opens only for a found card that is not
 * in the BattleFieldAttacker position. OnRefresh loads the face sprite from the template, shows an
 * instantiated copy and plays CardPopUp. A UI_DESTORYCARD event plays CardFadeout, whose
 * end-of-clip animation event closes the view, and OnClose unloads the resource and destroys the
 * sprite copy.
 */
using System;
using System.Collections.Generic;
using GameLogic;
using NetMessageCommon;
using UnityEngine;
using UnityEngine.UI;

public class CardDetailPanelViewModule : ViewModule
{
    /// <summary>
    /// Set by each SHOW_PROMPT event. OnRefresh and OnClose read its Template, so they rely on a
    /// SHOW_PROMPT having set it first.
    /// </summary>
    protected Card m_card;
    protected GameObject m_panelRoot;
    protected GameObject m_CardObj;
    protected Image m_imageCardFront;

    public CardDetailPanelViewModule()
    {
    }
    /// <summary>
    /// Opens the view and redraws it with whatever m_card was last set.
    /// </summary>
    protected void showPrompt()
    {
        OpenThisViewModule();
        Refresh();
    }

    void Update()
    {
    }

    public override GameObject OnCreate()
    {
        m_panelRoot = UnityEngine.Object.Instantiate(ResourcesManager.Load("UI/CardDetailPanel", typeof(GameObject))) as GameObject;
        Dictionary<string, GameObject> objectDic = ViewTools.collectAllGameObjects(m_panelRoot);
        m_imageCardFront = objectDic["PG_FrontImage"].GetComponent<Image>();
        m_CardObj = objectDic["PG_FrontImage"];
        ViewTools.subscribeButtonEvent(objectDic["PG_Mask"], OnButtonClickMask);

        // Must follow the PG_FrontImage lookup, since the event is attached to m_CardObj.
        registFadeOutAnimEvent();

        return m_panelRoot;
    }

    public override void OnOpen()
    {
        Refresh();
    }
    private void closeAndDestroyCardResource()
    {
        CloseThisViewModule();
    }
    private void registFadeOutAnimEvent()
    {
        AnimationClip animClipFadeOut = m_CardObj.GetComponent<UnityEngine.Animation>().GetClip("CardFadeout");
        // The event time equals the clip length, so the view closes when the fade-out finishes.
        AnimationUtil.registAnimationEvent(m_CardObj, "CardFadeout", closeAndDestroyCardResource, animClipFadeOut.length);
    }

    public override void OnClose()
    {
        m_panelRoot = null;

        if (m_imageCardFront != null && m_imageCardFront.sprite != null)
        {
            // Releases the entry keyed by the face path plus _typeof_ plus the Sprite type name.
            // It then destroys the copy that OnRefresh made with Instantiate, which belongs to
            // this module.
            ResourcesManager.Unload(m_card.Template.CardDetailInHandFaceResPathForUI + "_typeof_" + typeof(Sprite).ToString());
            UnityEngine.Object.Destroy(m_imageCardFront.sprite);
            m_imageCardFront.sprite = null;
            Resources.UnloadUnusedAssets();
        }

        m_imageCardFront = null;
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.CardDetailPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventId.SHOW_PROMPT, this);
        eventSystem.subscribeEvent(EventId.UI_DESTORYCARD, this);
        eventSystem.subscribeEvent(EventId.KEYPAD_CLICK, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case EventId.SHOW_PROMPT:
                {
                    m_card = new Card();
                    // m_eventData is unboxed as Int32, so a payload of any other type throws.
                    Int32 transfId = (Int32)eventObject.m_eventData;
                    CardAvatarAsset cardAvatarAsset = GameUtil.GetGameTableInScene().FindCardAvatarAssetByCardTransferId(transfId);
                    if (cardAvatarAsset != null)
                    {
                        m_card.TemplateId = cardAvatarAsset.CardInfo.cardTemplateId;
                        // A template id of -1, or a card in the attacker position, leaves the view
                        // closed while m_card still holds the new template id.
                        if (m_card.TemplateId != -1
                            && false == GameUtil.getGameDataModule().getSelf().checkCardIsInPosition(CardPositionType.BattleFieldAttacker, m_card.TemplateId))
                        {
                            OpenThisViewModule();
                        }
                    }
                    else
                    {
                        m_card.TemplateId = -1;
                    }
                        
                }
                break;
            case EventId.UI_DESTORYCARD:
                m_CardObj.GetComponent<UnityEngine.Animation>().Play("CardFadeout");
                break;
            case EventId.KEYPAD_CLICK:
                CloseThisViewModule();
                break;
            default:
                break;
        }
    }

    public override void OnRefresh()
    {
        Sprite spriteCardFront = (Sprite)ResourcesManager.Load(m_card.Template.CardDetailInHandFaceResPathForUI, typeof(Sprite));

        m_imageCardFront.sprite = (Sprite)UnityEngine.Object.Instantiate(spriteCardFront);
        m_CardObj.SetActive(true);
        // m_alpha is set back to 1 before CardPopUp plays, because the same object is reused after
        // CardFadeout.
        m_CardObj.GetComponent<AffectChildrenGameObject>().m_alpha = 1;
        m_CardObj.GetComponent<UnityEngine.Animation>().Play("CardPopUp");
    }

    public override void ClearAll()
    {

    }

    //*******************************************************callback
    public void OnButtonClickMask()
    {
        LogUtil.Info("CardDetailPanelViewModule.OnButtonClickMask");
        CloseThisViewModule();
    }
}
