/*
 * Puts a camp texture on a board object: SetData stores the template and root, loads
 * InScene/CampBoard/<Camp> from Resources and assigns it to the root's MeshRenderer material.
 */
using UnityEngine;
using NetMessageCommon;
using LocalModels;



public class CampBoardAvatarHelper
{
    private LocalModels.Bean.Card_Card m_cardTemplate;
    private GameObject m_objRoot;

    public CampBoardAvatarHelper()
    {
    }

    public void SetData(LocalModels.Bean.Card_Card cardTemplate, GameObject objRoot)
    {
        // A null template returns before anything is stored or loaded.
        if (cardTemplate == null) return;
        
        m_cardTemplate = cardTemplate;
        m_objRoot = objRoot;
        
        Texture campTex = Resources.Load("InScene/CampBoard/" + cardTemplate.Camp, typeof(Texture)) as Texture;
        m_objRoot.GetComponent<MeshRenderer>().material.mainTexture = campTex;
    }

    public void Destroy()
    {
        m_objRoot = null;
    }
}
