using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Carries one alpha for a whole group (its Animator fades m_alpha in and out) and puts it on the
/// colour of every graphic under the object, inactive ones too, whenever it changes.
/// </summary>
public class AffectChildrenGameObject : MonoBehaviour
{
    public float m_alpha = 1;

    private float m_appliedAlpha = -1;

    void LateUpdate()
    {
        if (m_alpha == m_appliedAlpha)
        {
            return;
        }
        m_appliedAlpha = m_alpha;
        foreach (Graphic graphic in gameObject.GetComponentsInChildren<Graphic>(true))
        {
            Color color = graphic.color;
            color.a = m_alpha;
            graphic.color = color;
        }
    }
}
