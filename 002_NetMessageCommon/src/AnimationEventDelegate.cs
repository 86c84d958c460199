using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Receives the events AnimationUtil adds to clips and calls the callback set for the clip named
/// in the event's string parameter.
/// </summary>
public class AnimationEventDelegate : MonoBehaviour
{
    public delegate void AnimationCallBack();

    public const string functionName = "OnAnimationEvent";

    private Dictionary<string, AnimationCallBack> m_callBacks = new Dictionary<string, AnimationCallBack>();

    public void setCallBackFunction(string clipName, AnimationCallBack callback)
    {
        m_callBacks[clipName] = callback;
    }

    public void removeCallBackFunction(string clipName)
    {
        m_callBacks.Remove(clipName);
    }

    public void OnAnimationEvent(string clipName)
    {
        AnimationCallBack callback;
        if (m_callBacks.TryGetValue(clipName, out callback))
        {
            callback();
        }
    }
}
