/// <summary>
/// Event ids of the animation event modules, in the local event range (see EventId).
/// </summary>
public enum AnimationEventMessageType
{
    PlayEffectMessageType = 32900,
    PostLocalMessageType = 32901,
    PlayNormalAttackedMessageType = 32902,
    PlayPassiveSkillAttackedMessageType = 32903,
    TriggerEffectMessageType = 32904,
    FreezeCardMoveXYAnimationEventMessageType = 32905,
    PlaySoundMessageType = 32906,
}
