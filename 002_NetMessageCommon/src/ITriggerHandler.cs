using LocalModels.Bean;

/// <summary>
/// One trigger type's rule: the condition a Trigger row must meet, and what firing it does.
/// </summary>
public interface ITriggerHandler
{
    bool OnConditionCheck(Trigger_Trigger triggerTemplate);

    void OnTrigger(Trigger_Trigger triggerTemplate);
}
