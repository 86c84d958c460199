/*
 * Plays the talk guide's sound when one is configured and raises talk start and end events with
 * the template id. Ending the guide stops any guide-talk sound.
 */
using NetMessageCommon;

// Guide talking
public class TalkGuideHandler : IGuideHandler
{
    public void OnStart(LocalModels.Bean.Guide_Guide guideTemplate)
    {
        // play sound
        if (guideTemplate.TalkSound != null && guideTemplate.TalkSound.Length > 0)
        {
            GameUtil.PlayGuideTalkSound(guideTemplate.TalkSound, false);
        }

        GameUtil.DispatchEvent(NetMessageCommon.GameEvent.OnGuideTalkStart, guideTemplate.Id);
    }

    public void OnEnd(LocalModels.Bean.Guide_Guide guideTemplate)
    {
        // Stopping by effect type also cuts off a clip that is still playing when the guide ends.
        GameUtil.StopSound(AudioEffectType.GUIDETALK);
        GameUtil.DispatchEvent(NetMessageCommon.GameEvent.OnGuideTalkEnd, guideTemplate.Id);
    }
}
