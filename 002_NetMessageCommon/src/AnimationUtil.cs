/*
 * Attaches a callback to one clip of a legacy Animation component by adding an AnimationEvent that
 * calls the AnimationEventDelegate's function with the clip name as argument. The delegate can
 * then find the callback stored under that name, and removeEvent drops the callback by the same
 * key.
 */
using System;
using UnityEngine;

public class AnimationUtil
{
    public AnimationUtil()
    {
    }

    public static void registAnimationEvent(GameObject gameObject, String clipName, AnimationEventDelegate.AnimationCallBack callback, float eventTime)
    {
        Animation animation = gameObject.GetComponent<Animation>();
        // An object without an Animation component is skipped silently, unlike a missing clip,
        // which is logged.
        if (null == animation)
        {
            return;
        }

        AnimationClip clip = animation.GetClip(clipName);
        if (null == clip)
        {
            LogUtil.Error("Do not have this clip in Animation. GameObject=" + gameObject.name + " clip=" + clipName);
            return;
        }

        // The delegate component is added here when the object has none. The callback is set on it
        // in either case.
        AnimationEventDelegate animationEventDelegate = gameObject.GetComponent<AnimationEventDelegate>();
        if (null == animationEventDelegate)
        {
            animationEventDelegate = gameObject.AddComponent<AnimationEventDelegate>();
        }
        animationEventDelegate.setCallBackFunction(clipName, callback);

        AnimationEvent evt = new AnimationEvent();
        evt.time = eventTime;
        evt.functionName = AnimationEventDelegate.functionName;
        // The clip name travels as the event's string argument and matches the key given to
        // setCallBackFunction above.
        evt.stringParameter = clipName;

        // Every call adds another event, so repeated registration leaves several events on the
        // clip.
        clip.AddEvent(evt);
    }

    public void removeEvent(GameObject gameObject, String clipName)
    {
        if (null == gameObject.GetComponent<AnimationEventDelegate>())
        {
            return;
        }

        // Only the stored callback is removed; events already added to the clip stay on it.
        gameObject.GetComponent<AnimationEventDelegate>().removeCallBackFunction(clipName);
    }

}
