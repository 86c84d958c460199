using UnityEngine;

/// <summary>
/// Sits on an animated object (a card on the table) and runs its ManualAnimation every frame.
/// </summary>
public class ManualAnimationHelper : MonoBehaviour
{
    public ManualAnimation m_manualAnimation;

    void Update()
    {
        if (m_manualAnimation != null)
        {
            m_manualAnimation.update(Time.deltaTime);
        }
    }
}

/// <summary>
/// Plays clips by name on an Animation, one at a time, and reports a clip once it has run its
/// length. A clip started while another runs replaces it; the replaced one is not reported.
/// </summary>
public class ManualAnimation
{
    public delegate void OnAnimationOver(string clipName);

    private Animation m_animation;
    private OnAnimationOver m_onAnimationOver;
    private string m_clipName;
    private float m_time;

    public ManualAnimation(Animation animation, OnAnimationOver onAnimationOver)
    {
        m_animation = animation;
        m_onAnimationOver = onAnimationOver;
    }

    public void runAnimation(string clipName)
    {
        m_clipName = clipName;
        m_time = 0;
        m_animation.Play(clipName);
    }

    public void update(float deltaTime)
    {
        if (m_clipName == null)
        {
            return;
        }
        m_time += deltaTime;
        if (m_time < m_animation.GetClip(m_clipName).length)
        {
            return;
        }
        string clipName = m_clipName;
        m_clipName = null;
        m_onAnimationOver(clipName);
    }
}
