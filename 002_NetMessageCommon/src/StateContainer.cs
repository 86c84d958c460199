using UnityEngine;

public class StateContainer : RegisterAble<string, State>
{
    private State m_currentState;

    /// <summary>
    /// 状态容器功能： 注册进去的状态，可以通过状态名在状态间切换
    /// 返回当前状态
    /// </summary>
    public State CurrentState
    {
        get { return m_currentState; }
    }

    /// <summary>
    /// 根据状态名唤起状态
    /// </summary>
    /// <param name="stateName"></param>
    public void activeState(string stateName)
    {
        // An unknown name is ignored: the current state stays active and no exit or enter runs.
        State targetState = base.getByKey(stateName);
        if (targetState != null)
        {
            // The old state's onExit runs before CurrentState changes, so code inside onExit still
            // sees the old state as current. Activating the current state again runs its exit and
            // then its enter.
            if (m_currentState != null)
            {
                Debug.Log(m_currentState.getName() + ": onExit");
                m_currentState.onExit();
            }
            m_currentState = targetState;

            Debug.Log(targetState.getName() + ": onEnter");
            targetState.onEnter();
        }
    }

    /// <summary>
    /// 注册状态
    /// </summary>
    /// <param name="state">状态对象</param>
    public void registerState(State state)
    {
        // States are keyed by getName(), so two states with the same name share one key.
        base.register(state.getName(), state);
    }

    /// <summary>
    /// 取消一个指定状态对象注册
    /// </summary>
    /// <param name="state"></param>
    public void unregisterState(State state)
    {
        base.unregister(state.getName());
    }

    /// <summary>
    /// 取消一个指定状态对象注册
    /// </summary>
    /// <param name="stateName"></param>
    public void unregisterStateByName(string stateName)
    {
        base.unregister(stateName);
    }

    /// <summary>
    /// 获取一个已注册的state
    /// </summary>
    /// <param name="stateName"></param>
    /// <returns></returns>
    public State getState(string stateName)
    {
        State result = base.getByKey(stateName);
        return result;
    }
}
