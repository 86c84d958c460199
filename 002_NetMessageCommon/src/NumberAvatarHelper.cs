/*
 * Draws a number on a mesh either from a separate texture per number or from a frame in a texture
 * atlas; both write into the renderer's own material.
 */
using UnityEngine;

public class NumberAvatarHelper
{
    private int m_number;
    private GameObject m_objRoot;

    public NumberAvatarHelper()
    {
    }

    public void SetData(int number, GameObject objRoot, string resBasePath)
    {
        m_number = number;
        m_objRoot = objRoot;
        // The number is appended to the base path, so a base ending in "Num_" with 12 loads
        // "Num_12".
        Texture texture = (Texture)Resources.Load(resBasePath + number, typeof(Texture));
        m_objRoot.GetComponent<MeshRenderer>().material.mainTexture = texture;
    }

    public void SetDataByTpFrame(int number, GameObject objRoot, string tpFrameName)
    {
        m_number = number;
        m_objRoot = objRoot;
        var frame = Singleton<TPFrameManager>.getSingleton().GetTPFrameInfoBySourceResourceName(tpFrameName, number.ToString());
        Singleton<TPFrameManager>.getSingleton().SetTexture(m_objRoot.GetComponent<MeshRenderer>().material,frame);
    }

    public void Destroy()
    {
        m_objRoot = null;
    }
}
