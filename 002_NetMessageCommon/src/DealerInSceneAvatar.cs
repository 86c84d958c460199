using UnityEngine;

/// <summary>
/// Dealer in scene. It not create or destroy when entering battle scene or exiting battle scene.
/// </summary>
public class DealerInSceneAvatar : Avatar
{
    public DealerInSceneAvatar(){}
    
    /// <summary>
    /// Overwrite it to handle data.
    /// </summary>
    protected override void OnSetData(object data)
    {
    }

    /// <summary>
    /// Clicks are ignored in the senior and elite battle rooms; elsewhere a click plays a sound and
    /// opens the battle status panel.
    /// </summary>
    protected override void OnClickAvatar()
    {
        int gameConfigId = GameUtil.getGameDataModule().GameConfigId;
        if (gameConfigId == (int)GameConfigIdDefine.BattleRoom_Senior || 
            gameConfigId == (int)GameConfigIdDefine.BattleRoom_Elite)
        {
            return;
        }

        LogUtil.Info("click DealerHolder.");

        GameUtil.PlaySound("UI/A13_paiku", false);
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.BattleStatusPanelViewModule);
    }

    protected override void OnLongClickAvatar()
    {
    }

    protected override void OnLongClickAvatarRelease()
    {
    }

    /// <summary>
    /// Overwrite it to handle init.
    /// </summary>
    protected override void OnInit(int avatarId)
    {
    }

    protected override void OnDestroyAvatar()
    {
    }
}
