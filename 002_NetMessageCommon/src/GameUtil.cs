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

    public static void setSocketClientIsSyncCachedMessage(bool isSyncCachedMessage)
    {
        GetSocketClient().IsSyncCachedMessage = isSyncCachedMessage;
    }
    #endregion

    #region data modules
    private static T getDataModule<T>(string name)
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

    /// <summary>
    /// The competition type's name, from the local strings ("HallRoomTitle_CompetitionType_Gold", ...).
    /// </summary>
    public static string GetCompetitionTypeName(int competitionType)
    {
        return GameLocalString.getStringWithoutFormat("HallRoomTitle_CompetitionType_" + (CompetitionType)competitionType);
    }

    /// <summary>
    /// What a room's title type prices in: 1 gold, 2 provisions.
    /// </summary>
    public static string GetPriceTypeName(int priceType)
    {
        switch (priceType)
        {
            case 1:
                return "金币";
            case 2:
                return "军粮";
            default:
                return string.Empty;
        }
    }
    #endregion

    #region game actions
    /// <summary>
    /// Tells the server the local player chose this card for the action; the card's play is then
    /// on its way (Discard_Play_Card_HalfWay: a novice game's guide stops clicks until its next step).
    /// </summary>
    public static void SelectOneCard2Server(int cardTransferId, ActionType actionType)
    {
        CGDecideSelectCardsAndAction request = new CGDecideSelectCardsAndAction();
        request.seatIndex = getGameDataModule().getSelf().SeatIndex;
        request.cardTransferIds.Add(cardTransferId);
        request.actionType = actionType;
        sendMessage(request);
        DispatchEvent((int)GameEventType.Discard_Play_Card_HalfWay);
    }

    /// <summary>
    /// Tells the server the local player chose this capture card of the player at seatIndex.
    /// </summary>
    public static void SelectOneOpponentCaptureCard2Server(int seatIndex, int cardTransferId)
    {
        CGDecideSelectOpponentCapture request = new CGDecideSelectOpponentCapture();
        request.seatIndex = seatIndex;
        request.cardTransferId = cardTransferId;
        sendMessage(request);
    }

    public static void ShowActionSelectActionPanelViewModule(int cardTransferId, int actionTypes, Dictionary<ActionType, string> failReasons)
    {
        Singleton<ViewModuleManager>.getSingleton().getViewModule<SelectActionPanelViewModule>(ViewModuleName.SelectActionPanelViewModule)
            .ShowPanel(cardTransferId, actionTypes, failReasons);
    }
    #endregion

    #region the table in the scene
    private static GameTableInScene ms_gameTableInScene;
    private static GameObject ms_projectorShadow;

    /// <summary>
    /// The table made from "InScene/GameTableInScene" on first use, hidden until a game shows it.
    /// </summary>
    public static GameTableInScene GetGameTableInScene()
    {
        if (ms_gameTableInScene == null)
        {
            GameObject table = (GameObject)GameObject.Instantiate(ResourcesManager.Load("InScene/GameTableInScene", typeof(GameObject)));
            ms_gameTableInScene = table.AddComponent<GameTableInScene>();
            table.SetActive(false);
        }
        return ms_gameTableInScene;
    }

    public static void TurnOnOffGameTableInScene(bool on)
    {
        GetGameTableInScene().gameObject.SetActive(on);
    }

    /// <summary>
    /// The ended game's table goes with its cards; the next game gets a fresh one.
    /// </summary>
    public static void ClearGameTableInScene()
    {
        if (ms_gameTableInScene != null)
        {
            GameObject.Destroy(ms_gameTableInScene.gameObject);
        }
        ms_gameTableInScene = null;
        GetGameTableInScene();
    }

    /// <summary>
    /// A card's object is named "Card" + its transfer id.
    /// </summary>
    public static CardAvatarAsset GetCardAvatarAssetByManualAnimationHelperName(string name)
    {
        return GetGameTableInScene().FindCardAvatarAssetByCardTransferId(int.Parse(name.Substring("Card".Length)));
    }

    public static void InitProjectorShadow()
    {
        if (ms_projectorShadow == null)
        {
            ms_projectorShadow = (GameObject)GameObject.Instantiate(ResourcesManager.Load("InScene/ProjectorShadow", typeof(GameObject)));
        }
    }

    /// <summary>
    /// Null until InitProjectorShadow.
    /// </summary>
    public static GameObject GetProjectorShadow()
    {
        return ms_projectorShadow;
    }

    /// <summary>
    /// Renders at the frame rate of the game config.
    /// </summary>
    public static void RenderRateFull()
    {
        Application.targetFrameRate = Singleton<GameConfig>.getSingleton().TargetFrameRate;
    }

    /// <summary>
    /// Jolts the object fps times a second by up to delta each way for shakeTime seconds, then puts it
    /// back.
    /// </summary>
    public static void Shake(GameObject target, float shakeTime, float delta, int fps)
    {
        ShakeTask task = target.AddComponent<ShakeTask>();
        task.m_time = shakeTime;
        task.m_delta = delta;
        task.m_interval = 1.0f / fps;
    }

    private class ShakeTask : MonoBehaviour
    {
        public float m_time;
        public float m_delta;
        public float m_interval;
        private float m_elapsed;
        private float m_sinceJolt;
        private Vector3 m_origin;

        void Start()
        {
            m_origin = transform.localPosition;
        }

        void Update()
        {
            m_elapsed += Time.deltaTime;
            m_sinceJolt += Time.deltaTime;
            if (m_elapsed >= m_time)
            {
                transform.localPosition = m_origin;
                Destroy(this);
                return;
            }
            if (m_sinceJolt >= m_interval)
            {
                m_sinceJolt = 0;
                transform.localPosition = m_origin + new Vector3(Random.Range(-m_delta, m_delta), Random.Range(-m_delta, m_delta), 0);
            }
        }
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

    public static void showPrompt(StringTF stringTF)
    {
        showPromptForSystemMessage(GameLocalString.getStringFromStringTF(stringTF));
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

    /// <summary>
    /// Greys out (or restores) every graphic of the panel.
    /// </summary>
    public static void setUIPanelGray(GameObject panel, bool gray)
    {
        foreach (Graphic graphic in panel.GetComponentsInChildren<Graphic>(true))
        {
            graphic.color = gray ? new Color(0.5f, 0.5f, 0.5f) : Color.white;
        }
    }

    /// <summary>
    /// The object's rect (its RectTransform's; a point for an object in the scene) around its position.
    /// </summary>
    public static Rect GetGameObjectRectOnScreen(GameObject gameObject)
    {
        RectTransform rectTransform = gameObject.GetComponent<RectTransform>();
        Rect rect = rectTransform != null ? rectTransform.rect : new Rect(0, 0, 0, 0);
        Vector3 position = gameObject.transform.position;
        return new Rect(position.x + rect.x, position.y + rect.y, rect.width, rect.height);
    }
    #endregion
}
