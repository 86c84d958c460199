using UnityEngine;

/// <summary>
/// The data of an animation event: the object whose animation raised it and the event's parameter.
/// </summary>
public class AnimationEventParam
{
    public GameObject gameObjectOfAnimation;
    public object paramData;
}
