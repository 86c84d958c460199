/*
 * Loads a name-board texture with Resources.Load from a path stored in the card template, using
 * the hand path for InHand and the capture path for every other position. It then sets that
 * texture as the main texture of the renderer's own material. A null template leaves the object
 * unchanged.
 */
using UnityEngine;

public class NameBoardAvatarHelper
{
    private LocalModels.Bean.Card_Card m_cardTemplate;
    private GameObject m_objRoot;

    public NameBoardAvatarHelper()
    {
    }

    public void SetData(LocalModels.Bean.Card_Card cardTemplate, GameObject objRoot, NetMessageCommon.CardPositionType cardPositionType)
    {
        if (cardTemplate == null)
        {
            return;
        }
        m_cardTemplate = cardTemplate;
        m_objRoot = objRoot;

        Texture texture;
        if (cardPositionType == NetMessageCommon.CardPositionType.InHand)
        {
            texture = (Texture)Resources.Load(cardTemplate.NameBoardInHandResPath, typeof(Texture));
        }
        else
        {
            texture = (Texture)Resources.Load(cardTemplate.NameBoardInCaptureResPath, typeof(Texture));
        }
        m_objRoot.GetComponent<MeshRenderer>().material.mainTexture = texture;
    }

    public void Destroy()
    {
        m_objRoot = null;
    }
}
