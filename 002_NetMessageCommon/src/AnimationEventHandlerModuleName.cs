/*
 * Names the animation event handler modules. Each value is the same text as its field name.
 * Handler modules return one of these from OnGetModuleName, as the FreezeCardMoveXY handler does
 * with its own entry.
 */
using System;
using UnityEngine;

public class AnimationEventHandlerModuleName
{
    /// <summary>
    /// These fields are public static and not readonly, so any code can reassign them. A changed
    /// value changes the name that handlers report from then on.
    /// </summary>
    public static String PlayEffectAnimationEventHandlerModule = "PlayEffectAnimationEventHandlerModule";
    public static String PostLocalMessageAnimationEventHandlerModule = "PostLocalMessageAnimationEventHandlerModule";
    public static String PlayNormalAttackedAnimationEventHandlerModule = "PlayNormalAttackedAnimationEventHandlerModule";
    public static String PlayPassiveSkillAttackedAnimationEventHandlerModule = "PlayPassiveSkillAttackedAnimationEventHandlerModule";
    public static String TriggerEffectAnimationEventHandlerModule = "TriggerEffectAnimationEventHandlerModule";
    public static String FreezeCardMoveXYAnimationEventHandlerModule = "FreezeCardMoveXYAnimationEventHandlerModule";

    public static String PlaySoundAnimationEventHandlerModule = "PlaySoundAnimationEventHandlerModule";
}
