using System.Collections.Generic;
using NetMessageCommon;
using GameLogic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shortcuts the client's files use to reach the app's modules, events, sounds and UI objects.
/// </summary>
public class GameUtil
{
    #region events and socket
    public static void DispatchEvent(int eventId, object eventData = null)
    {
        Singleton<EventSystem>.getSingleton().dispatchEvent(new EventObject(eventId, eventData));
    }

    public static void DispatchEvent(MessageType messageType, object eventData = null)
    {
        DispatchEvent((int)messageType, eventData);
    }

    public static SocketClient GetSocketClient()
    {
        return Singleton<GameApp>.getSingleton().SocketClientComponent.GetSocketClient();
    }

    public static void sendMessage(object msg)
    {
        GetSocketClient().SendMessage(msg);
    }

    public static void setSocketClientBlockReciveDispatch(bool block)
    {
        GetSocketClient().SetBlockReciveDispatch(block);
    }
    #endregion

    #region data modules
    public static T getDataModule<T>(string name)
    {
        return Singleton<DataModuleManager>.getSingleton().getDataModule<T>(name);
    }

    public static AccountDataModule getAccountDataModule()
    {
        return getDataModule<AccountDataModule>(DataModuleName.AccountDataModule);
    }

    public static HallDataModule getHallDataModule()
    {
        return getDataModule<HallDataModule>(DataModuleName.HallDataModule);
    }

    public static RoomDataModule getRoomDataModule()
    {
        return getDataModule<RoomDataModule>(DataModuleName.RoomDataModule);
    }

    public static TableDataModule getTableDataModule()
    {
        return getDataModule<TableDataModule>(DataModuleName.TableDataModule);
    }

    public static GameDataModule getGameDataModule()
    {
        return getDataModule<GameDataModule>(DataModuleName.GameDataModule);
    }

    public static ChatDataModule getChatDataModule()
    {
        return getDataModule<ChatDataModule>(DataModuleName.ChatDataModule);
    }

    public static ShopDataModule getShopDataModule()
    {
        return getDataModule<ShopDataModule>(DataModuleName.ShopDataModule);
    }
    #endregion

    #region local data
    public static string getExtendDataPath()
    {
        return LogUtil.getExtendDataPath();
    }

    /// <summary>
    /// The local string of that id, formatted with the arguments when there are any.
    /// </summary>
    public static string GetLocalString(string stringId, params object[] args)
    {
        string text = GameLocalString.getStringWithoutFormat(stringId);
        return args.Length == 0 ? text : string.Format(text, args);
    }

    public static LocalModels.Bean.GameConfig_GameConfig GetGameConfigTemplate(int gameConfigId)
    {
        return GameLogicUtil.GetGameConfigTemplate(gameConfigId);
    }
    #endregion

    #region prompts
    /// <summary>
    /// Shows the text in the prompt view, replacing what it showed.
    /// </summary>
    public static void showPromptForSystemMessage(string text)
    {
        PromptViewModule promptViewModule = Singleton<ViewModuleManager>.getSingleton().getViewModule<PromptViewModule>(ViewModuleName.PromptViewModule);
        promptViewModule.m_text = text;
        promptViewModule.OpenThisViewModule();
        promptViewModule.Refresh();
    }

    public static void showPrompt(string text)
    {
        showPromptForSystemMessage(text);
    }

    public static void showMessageBox(StringTF stringTF, AskMessegeType msgType, MessageBlockType blockType, int price1, int price2,
        ConfirmBoxViewModule.DelegateButtonOk delegateOk, ConfirmBoxViewModule.DelegateButtonCancel delegateCancel, bool trueUseFalseCancel, object userData)
    {
        Singleton<ViewModuleManager>.getSingleton().getViewModule<ConfirmBoxViewModule>(ViewModuleName.ConfirmBoxViewModule)
            .showMessageBox(stringTF, msgType, blockType, price1, price2, delegateOk, delegateCancel, trueUseFalseCancel, userData);
    }
    #endregion

    #region sound and effects
    public static void PlaySound(string path, bool block = false)
    {
        Singleton<AudioEffectManager>.getSingleton().StartPlayDefaultAudioEffect(path, block);
    }

    public static void PlaySceneEffectSound(string path, bool block)
    {
        Singleton<AudioEffectManager>.getSingleton().StartPlaySceneEffectAudioEffect(path, block);
    }

    public static void PlayGuideTalkSound(string path, bool block)
    {
        Singleton<AudioEffectManager>.getSingleton().StartPlayGuideTalkAudioEffect(path, block);
    }

    public static void StopSound(AudioEffectType audioEffectType)
    {
        Singleton<AudioEffectManager>.getSingleton().StopAudioEffect(audioEffectType);
    }

    /// <summary>
    /// Instantiates the effect prefab at the anchor, as its child when it follows, and destroys it
    /// after lifeTime seconds (a lifeTime of 0 or less keeps it).
    /// </summary>
    public static GameObject PlayEffect(GameObject anchor, string prefabPath, bool follow, float lifeTime)
    {
        Object prefab = ResourcesManager.Load(prefabPath, typeof(GameObject), true);
        if (prefab == null)
        {
            LogUtil.Error("effect not found. path = " + prefabPath);
            return null;
        }
        GameObject effect = (GameObject)GameObject.Instantiate(prefab);
        effect.transform.position = anchor.transform.position;
        if (follow)
        {
            effect.transform.SetParent(anchor.transform, true);
        }
        if (lifeTime > 0)
        {
            AutoDestroy autoDestroy = effect.AddComponent<AutoDestroy>();
            autoDestroy.m_lifeTime = lifeTime;
        }
        return effect;
    }
    #endregion

    #region UI objects
    public static Dictionary<string, GameObject> collectAllGameObjects(GameObject root)
    {
        return ViewTools.collectAllGameObjects(root);
    }

    /// <summary>
    /// The first object of that name in the tree, the root included and inactive ones too; null
    /// when there is none.
    /// </summary>
    public static GameObject FindGameObjectByName(GameObject root, string name)
    {
        if (root.name == name)
        {
            return root;
        }
        foreach (Transform child in root.transform)
        {
            GameObject found = FindGameObjectByName(child.gameObject, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// Destroys the children, except those whose name contains keepName.
    /// </summary>
    public static void DestoryAllChildren(GameObject parent, string keepName = null)
    {
        foreach (Transform child in parent.transform)
        {
            if (keepName != null && child.gameObject.name.Contains(keepName))
            {
                continue;
            }
            GameObject.Destroy(child.gameObject);
        }
    }

    public static void setButtonEnable(Button button, bool enable)
    {
        button.interactable = enable;
    }
    #endregion
}
