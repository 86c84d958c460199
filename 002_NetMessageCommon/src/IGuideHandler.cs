using LocalModels.Bean;

/// <summary>
/// One guide type's part of a guide step, started and ended by GuideHandlerManager.
/// </summary>
public interface IGuideHandler
{
    void OnStart(Guide_Guide guideTemplate);

    void OnEnd(Guide_Guide guideTemplate);
}
