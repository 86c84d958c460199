/*
 * Shows the class board only for Champion cards, giving them the King texture from Resources;
 * every other class hides the board, and a null template leaves it untouched.
 */
using UnityEngine;

public class ClassBoardAvatarHelper
{
    private LocalModels.Bean.Card_Card m_cardTemplate;
    private GameObject m_objRoot;

    public ClassBoardAvatarHelper()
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
        if (cardTemplate.Class == NetMessageCommon.CardClass.Champion)
        {
            Texture texture = (Texture)Resources.Load("InScene/ClassBoard/King", typeof(Texture));
            // Using .material gives this renderer its own material copy, so other objects sharing
            // the asset keep their texture.
            m_objRoot.GetComponent<MeshRenderer>().material.mainTexture = texture;
        }
        m_objRoot.SetActive(cardTemplate.Class == NetMessageCommon.CardClass.Champion);
    }

    public void Destroy()
    {
        m_objRoot = null;
    }
}
