/*
 * Puts the card's face picture onto the front mesh. The card position picks both the atlas frame,
 * taken from the template's scene face path, and the name of the material to receive it. Every
 * matching material on the renderer then gets that frame. A null template changes nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FaceBoardAvatarHelper
{
    private LocalModels.Bean.Card_Card m_cardTemplate;
    private GameObject m_objRoot;

    public FaceBoardAvatarHelper()
    {
    }

    public void SetData(LocalModels.Bean.Card_Card cardTemplate, GameObject objRoot, NetMessageCommon.CardPositionType cardPositionType, List<TPFrameInfo> cardTPFrameInfos)
    {
        if (cardTemplate == null)
        {
            return;
        }
        m_cardTemplate = cardTemplate;
        m_objRoot = objRoot;
        TPFrameInfo frame;
        string materialName;
        // Only InHand uses the hand frame; every other position, Capture included, uses the
        // capture frame.
        if (cardPositionType == NetMessageCommon.CardPositionType.InHand)
        {
            frame = Singleton<TPFrameManager>.getSingleton().GetTPFrameInfoBySourceResourceName(TPFrameName.CardInHandInScene, cardTemplate.CardInHandFaceResPathForScene);
            materialName = "PG_MTR_CardFront";
        }
        else
        {
            frame = Singleton<TPFrameManager>.getSingleton().GetTPFrameInfoBySourceResourceName(TPFrameName.CardInCaptureInScene, cardTemplate.CardInCaptureFaceResPathForScene);
            materialName = "PG_MTR_CaptureFront";
        }
        foreach (var material in m_objRoot.GetComponent<MeshRenderer>().materials)
        {
            // Contains still matches the per-renderer copies that .materials returns, whose names
            // Unity suffixes with " (Instance)".
            if (material.name.Contains(materialName))
            {
                Singleton<TPFrameManager>.getSingleton().SetTexture(material, frame);
            }
        }
    }

    public void Destroy()
    {
        m_objRoot = null;
    }
}
