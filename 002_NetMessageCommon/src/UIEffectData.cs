using UnityEngine;

/// <summary>
/// Set on a UI panel that shows a particle effect (UIEffect): the effect prefab, where its
/// studio sits in the world and the size of the texture it is rendered into.
/// </summary>
public class UIEffectData : MonoBehaviour
{
    public string m_effectPrefabPath;
    public Vector3 m_studioPosition;
    public int m_renderTextureWidth;
    public int m_renderTextureHight;
}
