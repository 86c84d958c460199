namespace NetMessageCommon
{
    /// <summary>
    /// Bit flags: a Guide row's GuideType column combines them; handlers run in ascending value.
    /// </summary>
    public enum GuideType
    {
        GuideTypeTalk = 1,
        GuideTypeMask = 2,
        GuideTypeHint = 4,
        GuideTypeDialog = 8,
    }

    /// <summary>
    /// What a guide points at: a UI node, a card in the scene or another scene object.
    /// </summary>
    public enum GameObjectType
    {
        GameObjectTypeUndefined = 0,
        GameObjectTypeUI = 1,
        GameObjectTypeCard = 2,
        GameObjectTypeInScene = 3,
    }
}
