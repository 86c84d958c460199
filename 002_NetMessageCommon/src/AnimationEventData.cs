using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Set on an animated object: what each trigger name of its "TriggerEffect" events does.
/// </summary>
public class AnimationEventData : MonoBehaviour
{
    public List<EffectTriggerData> m_effectTriggerDataList = new List<EffectTriggerData>();
    public List<AnimationTriggerData> m_animationTriggerDataList = new List<AnimationTriggerData>();
    public List<ShakeTriggerData> m_shakeTriggerDataList = new List<ShakeTriggerData>();
    public List<SetActiveTriggerData> m_setActiveTriggerDataList = new List<SetActiveTriggerData>();
}

/// <summary>
/// A trigger name and the anchor it acts on: a child of the card avatar, or a child of the object
/// at m_anchorParentPath (the animated object when empty).
/// </summary>
[Serializable]
public class TriggerDataBase
{
    public string m_triggerName;
    public bool m_isCardAnchor;
    public string m_anchorParentPath;
    public string m_anchorName;
}

[Serializable]
public class EffectTriggerData : TriggerDataBase
{
    public string m_prefabPath;
    public bool m_follow;
}

[Serializable]
public class AnimationTriggerData : TriggerDataBase
{
    public string m_animationClipName;
}

[Serializable]
public class ShakeTriggerData : TriggerDataBase
{
    public float m_shakeTime;
    public float m_shakeDelta;
    public int m_fps;
}

[Serializable]
public class SetActiveTriggerData : TriggerDataBase
{
    public bool m_isActive;
}
