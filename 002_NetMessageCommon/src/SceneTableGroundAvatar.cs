using UnityEngine;

/// <summary>
/// The table's ground; a click beside the cards drops the selection: the hand highlight goes and
/// the action panel closes.
/// </summary>
public class SceneTableGroundAvatar : Avatar
{
    protected override void OnInit(int avatarId)
    {
    }

    protected override void OnSetData(object data)
    {
    }

    protected override void OnDestroyAvatar()
    {
    }

    protected override void OnClickAvatar()
    {
        GameUtil.DispatchEvent(EventId.Card_IsSelectedChange, -1);
        Singleton<ViewModuleManager>.getSingleton().closeView(ViewModuleName.SelectActionPanelViewModule);
    }

    protected override void OnLongClickAvatar()
    {
    }

    protected override void OnLongClickAvatarRelease()
    {
    }
}
