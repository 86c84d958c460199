using UnityEngine;

/// <summary>
/// The rubbish pile on the table; a click opens the rubbish card panel.
/// </summary>
public class RubbishCardBookAvatar : Avatar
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
        LogUtil.Info("click RubbishCardBook.");
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.RubbishCardPanelViewModule);
    }

    protected override void OnLongClickAvatar()
    {
    }

    protected override void OnLongClickAvatarRelease()
    {
    }
}
