/*
 * Runs data-driven reactions for a named trigger raised by an animation event. OnHandleEvent reads
 * the trigger name from paramData and searches the AnimationEventData component on the animating
 * object for an effect, animation, shake and set-active entry with that name. Every kind that
 * matches is carried out, in that order, each at an anchor object resolved by FindEffectAnchor. An
 * error is logged only when no kind matches.
 */
using UnityEngine;



public class TriggerEffectAnimationEventHandlerModule :AnimationEventHandlerModule
{
    public string OnGetModuleName()
    {
        return AnimationEventHandlerModuleName.TriggerEffectAnimationEventHandlerModule;
    }
    
    public  string OnGetAnimationFunctionName()
    {
       return "TriggerEffect";
    }
    
    public AnimationEventMessageType OnGetAnimationEventMessageType()
    {
        return AnimationEventMessageType.TriggerEffectMessageType;
    }
	
    public void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int) AnimationEventMessageType.TriggerEffectMessageType, this);
    }
	
    public void OnHandleEvent(EventObject eventObject)
    {
        int key = eventObject.m_eventId;
        switch (key)
        {
            case (int) AnimationEventMessageType.TriggerEffectMessageType:
            {
                AnimationEventParam animationEventParam = eventObject.m_eventData as AnimationEventParam;
                GameObject gameObjectOfAnimationEventTrigger = animationEventParam.gameObjectOfAnimation;
                // The animating object must carry an AnimationEventData component, because the
                // four lookups below read its lists.
                AnimationEventData animationEventData = gameObjectOfAnimationEventTrigger.GetComponent<AnimationEventData>();
                string triggerName = (string) animationEventParam.paramData;
                
                // Any of the four branches sets this; one trigger name may match several kinds at
                // once.
                bool isFound = false;

                EffectTriggerData effectTriggerData = GetEffectTriggerData(animationEventParam, animationEventData);
                if (effectTriggerData != null)
                {
                    isFound = true;
                    // The effect plays at the resolved anchor, and the entry's m_follow is passed
                    // on to GameUtil.PlayEffect.
                    GameObject anchorGameObject = FindEffectAnchor(animationEventParam, effectTriggerData);
                    GameUtil.PlayEffect(anchorGameObject, effectTriggerData.m_prefabPath, effectTriggerData.m_follow, 1f);
                    LogUtil.Info("TriggerEffectAnimationEventHandlerModule in " + gameObjectOfAnimationEventTrigger.name + "  PlayEffect(EffectTriggerData) : " + effectTriggerData);
                }

                AnimationTriggerData animationTriggerData = GetAnimationTriggerData(animationEventParam, animationEventData);
                if (animationTriggerData != null)
                {
                    isFound = true;
                    GameObject anchorGameObject = FindEffectAnchor(animationEventParam, animationTriggerData);
                    // The anchor needs a legacy Animation component that holds a clip named
                    // m_animationClipName.
                    UnityEngine.Animation animation = anchorGameObject.GetComponent<UnityEngine.Animation>();
                    animation.Play(animationTriggerData.m_animationClipName);
                    LogUtil.Info("TriggerEffectAnimationEventHandlerModule in " + gameObjectOfAnimationEventTrigger.name + "   PlayAnimation(AnimationTriggerData) : " + animationTriggerData);
                }

                ShakeTriggerData shakeTriggerData = GetShakeTriggerData(animationEventParam, animationEventData);
                if (shakeTriggerData != null)
                {
                    isFound = true;
                    GameObject anchorGameObject = FindEffectAnchor(animationEventParam, shakeTriggerData);
                    GameUtil.Shake(anchorGameObject, shakeTriggerData.m_shakeTime,
                        shakeTriggerData.m_shakeDelta, shakeTriggerData.m_fps);
                    LogUtil.Info("TriggerEffectAnimationEventHandlerModule in " + gameObjectOfAnimationEventTrigger.name + "   Shake(ShakeTriggerData) : " + shakeTriggerData);
                }

                SetActiveTriggerData setActiveTriggerData =
                    GetSetActiveTriggerData(animationEventParam, animationEventData);
                if (setActiveTriggerData != null)
                {
                    isFound = true;
                    GameObject anchorGameObject = FindEffectAnchor(animationEventParam, setActiveTriggerData);
                    // Unity's bool conversion treats a missing or destroyed anchor as false, so
                    // this branch logs an error instead of toggling.
                    if (anchorGameObject)
                    {
                        anchorGameObject.SetActive(setActiveTriggerData.m_isActive);
                    }
                    else
                    {
                        LogUtil.Error("TriggerEffectAnimationEventHandlerModule anchorGameObject didn't find. "
                            + "If you are animation debugging mode, to ignore this error.");
                    }

                    LogUtil.Info("TriggerEffectAnimationEventHandlerModule in " + gameObjectOfAnimationEventTrigger.name + "   SetActive(SetActiveTriggerData) : " + setActiveTriggerData);
                }

                // An error is logged only when none of the four lists had the name; partial
                // matches stay silent.
                if (!isFound)
                {
                    LogUtil.Error("Didn't find any TriggerData  in " + gameObjectOfAnimationEventTrigger.name + "  with name = " + triggerName);
                }
            }
                break;
        }
    }

    /// <summary>
    /// List.Find returns the first entry whose m_triggerName equals the name, or null when none
    /// does; any later entries with the same name are ignored.
    /// </summary>
    private EffectTriggerData GetEffectTriggerData(AnimationEventParam ps, AnimationEventData animationEventData)
    {
        string triggerName = (string)ps.paramData;
        return animationEventData.m_effectTriggerDataList.Find(p => p.m_triggerName.Equals(triggerName));
    }

    /// <summary>
    /// Uses the same first-match search as GetEffectTriggerData, over the animation trigger list.
    /// </summary>
    private AnimationTriggerData GetAnimationTriggerData(AnimationEventParam ps, AnimationEventData animationEventData)
    {
        string triggerName = (string) ps.paramData;
        return animationEventData.m_animationTriggerDataList.Find(p => p.m_triggerName.Equals(triggerName));
    }
    
    /// <summary>
    /// Uses the same search over the shake list, and the next method over the set-active list; each
    /// kind is searched on its own.
    /// </summary>
    private ShakeTriggerData GetShakeTriggerData(AnimationEventParam ps, AnimationEventData animationEventData)
    {
        string triggerName = (string)ps.paramData;
        return animationEventData.m_shakeTriggerDataList.Find(p => p.m_triggerName.Equals(triggerName));
    }
    
    private SetActiveTriggerData GetSetActiveTriggerData(AnimationEventParam ps, AnimationEventData animationEventData)
    {
        string triggerName = (string)ps.paramData;
        return animationEventData.m_setActiveTriggerDataList.Find(p => p.m_triggerName.Equals(triggerName));
    }

    /// <summary>
    /// Resolves where a trigger acts. Card-anchor entries are searched under the CardAvatarAsset
    /// looked up by the animating object's name. Otherwise the search root is the animating object
    /// when m_anchorParentPath is null or empty, or else the object at that path. Within that root,
    /// m_anchorName is looked up by name. Returns null when the path finds nothing.
    /// </summary>
    private GameObject FindEffectAnchor(AnimationEventParam ps, TriggerDataBase triggerDataBase)
    {
        // 优先在卡牌平台下查找锚点
        if (triggerDataBase.m_isCardAnchor)
        {
            // Only the animating object's name links it to its card asset.
            CardAvatarAsset cardAvatarAsset = GameUtil.GetCardAvatarAssetByManualAnimationHelperName(ps.gameObjectOfAnimation.name);
            GameObject anchorGameObject = GameUtil.FindGameObjectByName(cardAvatarAsset.gameObject, triggerDataBase.m_anchorName);
            return anchorGameObject;
        }

        // 从锚点父对象位置去查找
        GameObject anchorParentGameObject;
        // For example, an entry with an empty parent path and m_anchorName "X" searches for "X"
        // under the animating object itself.
        if (string.IsNullOrEmpty(triggerDataBase.m_anchorParentPath))
        {
            anchorParentGameObject = ps.gameObjectOfAnimation;
        }
        else
        {
            // GameObject.Find returns only active objects, so an inactive parent on this path
            // yields null.
            anchorParentGameObject = GameObject.Find(triggerDataBase.m_anchorParentPath);
        }
        if (anchorParentGameObject)
        {
            return GameUtil.FindGameObjectByName(anchorParentGameObject, triggerDataBase.m_anchorName);
        }
        return null;
    }
}
