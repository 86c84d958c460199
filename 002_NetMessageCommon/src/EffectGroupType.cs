/// <summary>
/// Music the game view asks the AudioEffectDJ for: UI_CommonBGM is a row of the Sound table (the
/// common UI music), GameScene_BGM a group of it (the battle music).
/// </summary>
public enum EffectGroupType
{
    GameScene_BGM = 2,
    UI_CommonBGM = 4,
}

/// <summary>
/// Scene effects the game view asks the SceneEffect DJ for (rows of the SceneEffect table).
/// </summary>
public enum SceneEffectGroupType
{
    Ambient_Other_BG = 3,
}
