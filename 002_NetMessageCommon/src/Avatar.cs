/*
 * Turns mouse or touch input into click, long-click and long-click-release events for the
 * GameObject it is attached to. It also runs a lifecycle of Init, SetData and DestoryAvatar that
 * passes each call to an abstract hook. Each instance polls input in its own Update and raycasts
 * from the main camera. A hit counts only when the avatar's own Collider is the first thing struck
 * and the pointer is not over UI. Press, hold and release move a small state machine (UnClick,
 * Clicking, LongClicking) that decides which hook fires on release.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 人物形象父类，一种物体的形象，负责管理avatar，继承MonoBehaviour可以挂载到游戏物体上
/// Created代表对象创建了自己的AvatarId
/// Init表示AvatarId赋值给了相应的AvatarHandler处理器
/// SetData 表示自己的数据被AvatarHandler赋值了
/// Destory表示被Handler销毁在Avatar表中所有的记录
/// </summary>
public abstract class Avatar : MonoBehaviour {

    private int m_avatarId;
    private object m_data;
    private ClickStatus m_clickStatus;
    private bool m_enableLongClick;
    /// <summary>
    /// Compared against the difference of two TimeUtil.Now() readings; a press held over the avatar
    /// for longer than this becomes a long click.
    /// </summary>
    private readonly double LONG_CLICK_DELAY_TIME = 0.2f;
    private double m_clickDownTime;
    /// <summary>
    /// -1 matches no finger or mouse id, so a release with no earlier press on this avatar is
    /// ignored.
    /// </summary>
    private int m_clickDownId = -1;
    /// <summary>
    /// The registered callbacks fire once: each is set to null after it runs, so it must be set
    /// again for the next event. The matching abstract hooks still fire every time. The reason
    /// string is folded into the message passed to the callback.
    /// </summary>
    protected OnClick m_onClick;
    protected string m_onClickReason;
    protected OnClick m_onLongClick;
    protected OnClick m_onLongClickRelease;
    protected string m_onLongClickReason;
    /// <summary>
    /// Stored just before ClickUp runs, so the click hooks can read where the pointer was released.
    /// </summary>
    protected Vector2 m_clickScreenPos;

    protected abstract void OnInit(int avatarId);
    protected abstract void OnSetData(object data);
    protected abstract void OnDestroyAvatar();
    protected abstract void OnClickAvatar();
    protected abstract void OnLongClickAvatar();
    protected abstract void OnLongClickAvatarRelease();

    public enum ClickStatus
    {
        UnClick,
        Clicking,
        LongClicking,
    }

    public delegate void OnClick(string reason);

    public int AvatarId 
    { 
        get { return m_avatarId; }
    }

    public object Data 
    {
        get { return m_data; } 
    }

    public GameObject AvatarRoot
    {
        get
        {
            return gameObject;
        }
    }

    public bool EnableLongClick
    {
        get
        {
            return m_enableLongClick;
        }
    }

    public void SetOnClick(string reason, OnClick onClick)
    {
        m_onClick = onClick;
        m_onClickReason = reason;
    }

    public void SetOnLongClick(string reason, OnClick onLongClick, OnClick onLongClickRelease)
    {
        // Registering a long-click handler also switches long clicks on; SetEnableLongClick(false)
        // switches them off without clearing the handlers.
        m_enableLongClick = true;
        m_onLongClick = onLongClick;
        m_onLongClickRelease = onLongClickRelease;
        m_onLongClickReason = reason;
    }

    public void SetEnableLongClick(bool enableLongClick)
    {
        m_enableLongClick = enableLongClick;
    }

    public void Init(int avatarId)
    {
        // The id is stored before OnInit runs, so the hook can already read AvatarId; SetData
        // keeps the same order for Data.
        m_avatarId = avatarId;
        OnInit(avatarId);
    }

    public void SetData(object data)
    {
        m_data = data;
        OnSetData(data);
    }

    public void DestoryAvatar()
    {
        // Only runs the subclass hook; the id, the data and the GameObject are left as they are.
        OnDestroyAvatar();
    }

    private bool IsClickCard(Vector2 screenPosition,int clickDownId)
    {
        // Checks run in order: main camera, own Collider, pointer not over UI, then the raycast.
        // On touch platforms the finger id goes to IsPointerOverGameObject; desktop and editor
        // check the mouse pointer; any other platform never counts as a hit.
        Camera camera = Camera.main;
        if (!camera)
        {
            return false;
        }

        if (!this.gameObject.GetComponent<Collider>())
        {
            return false;
        }

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(clickDownId))
            {
                return false;
            }
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer ||
            Application.platform == RuntimePlatform.OSXPlayer ||
            Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.OSXEditor)
        {
            if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
            {
                return false;
            }
        }
        else
        {
            LogUtil.Info("didn't define click operate for this Platform.");
            return false;
        }

        Ray ray = camera.ScreenPointToRay(screenPosition);
        RaycastHit hit;
        // Physics.Raycast reports the nearest collider, so any other collider in front of this one
        // makes the test fail.
        if (Physics.Raycast(ray,out hit))
        {
            if (this.gameObject.GetComponent<Collider>() == hit.collider)
            {
                return true;
            }
        }
        return false;
    }

    private void ClickDown(Vector2 screenPosition, int clickDownId)
    {
        // A press that misses this avatar resets it to UnClick, even if another finger is still
        // holding it.
        if (IsClickCard(screenPosition,clickDownId))
        {
            m_clickDownId = clickDownId;
            m_clickStatus = ClickStatus.Clicking;
            m_clickDownTime = TimeUtil.Now();
        }
        else
        {
            m_clickStatus = ClickStatus.UnClick;
        }
    }

    private void ClickUp(Vector2 screenPosition, int clickDownId)
    {
        // A release with a different finger, or with no tracked press, only resets the state.
        if (m_clickStatus == ClickStatus.UnClick || m_clickDownId != clickDownId)
        {
            m_clickStatus = ClickStatus.UnClick;
            return;
        }

        // Example: press at t=10.0 and a stationary check at 10.25 gives 0.25 > 0.2. The state
        // became LongClicking, so this release fires the long-click release instead of a click.
        if (m_clickStatus == ClickStatus.LongClicking)
        {
            LogUtil.Info("Long click release AvatarId = " + AvatarId);
            if (m_onLongClickRelease != null)
            {
                m_onLongClickRelease("Avatar long click release. reason = " + m_onLongClickReason + "AvatarId = " + AvatarId);
                m_onLongClickRelease = null;
            }

            OnLongClickAvatarRelease();
        }
        else if (IsClickCard(screenPosition, clickDownId))
        {
            // A short press counts as a click only if the pointer is still over the avatar at
            // release; releasing elsewhere just resets the state.
            LogUtil.Info("click AvatarId = " + AvatarId);
            if (m_onClick != null)
            {
                m_onClick("Avatar click. reason = " + m_onClickReason + "AvatarId = " + AvatarId);
                m_onClick = null;
            }

            OnClickAvatar();
        }
        m_clickStatus = ClickStatus.UnClick;
    }

    private void CheckLongClick(Vector2 screenPosition,int clickDownId)
    {
        // Only a press still in Clicking, with long clicks enabled, can advance, so the long-click
        // event fires at most once per press.
        if (m_clickStatus != ClickStatus.Clicking || !EnableLongClick)
        {
            return;
        }

        if (IsClickCard(screenPosition,clickDownId))
        {
            if (TimeUtil.Now() - m_clickDownTime > LONG_CLICK_DELAY_TIME)
            {
                m_clickStatus = ClickStatus.LongClicking;
                LogUtil.Info("Long click AvatarId = " + AvatarId);
                if (m_onLongClick != null)
                {
                    m_onLongClick("Avatar long click. reason = " + m_onLongClickReason + "AvatarId = " + AvatarId);
                    m_onLongClick = null;
                }

                OnLongClickAvatar();
            }
        }
        else
        {
            // The pointer drifted off the avatar while held, so the press is dropped and its
            // release gives no click.
            m_clickStatus = ClickStatus.UnClick;
        }
    }

	private void Update () 
    {
        Camera camera = Camera.main;
        if (!camera)
        {
            return;
        }

        if (Input.touchSupported)//touch
        {
            if (Input.touchCount == 0)
            {
                return;
            }

            // Each touch is handled in turn. Moved touches never reach CheckLongClick, so a finger
            // has to rest (Stationary) for the long-click timer to be checked.
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    ClickDown(touch.position, touch.fingerId);
                }
                else if (touch.phase == TouchPhase.Ended)
                {
                    m_clickScreenPos = touch.position;
                    ClickUp(touch.position, touch.fingerId);
                }
                else if (touch.phase == TouchPhase.Stationary)
                {
                    CheckLongClick(touch.position, touch.fingerId);
                }
            }
        }
        else//mouse
        {
            // The mouse always uses id 0. Press and release frames return early, and every other
            // frame checks the long-click timer, which does nothing unless a press is in Clicking.
            if (Input.GetMouseButtonDown(0))
            {
                Vector2 mousePosition = Input.mousePosition;
                ClickDown(mousePosition, 0);
                return;
            }

            if (Input.GetMouseButtonUp(0))
            {
                Vector2 mousePosition = Input.mousePosition;
                m_clickScreenPos = mousePosition;
                ClickUp(mousePosition, 0);
                return;
            }

            Vector2 newMousePosition = Input.mousePosition;
            CheckLongClick(newMousePosition, 0);
        }
    }
}
