/*
 * Plays ambient scene effects from the SceneEffect_SceneEffect table. Init must load the table
 * first, and StartEffectDJ and StopEffectDJ switch playback on and off. FixedUpdate adds up frame
 * time and calls Schedule once more than 15 seconds have built up. Schedule calls DoIt when an
 * immediate order is pending, when nothing has played yet, or when the last effect's LifeTime has
 * passed. DoIt picks a template by explicit id or by weighted chance within a group, then plays it
 * at an anchor under PG_SceneEffectRoot with optional sound. WantToOrder sets the target, and
 * DestroyOrderedEffect clears it.
 */
using UnityEngine;
using LocalModels.Bean;
using System.Collections.Generic;
using System;
using NetMessageCommon;

public class SceneEffect : MonoBehaviour
{
    private List<SceneEffect_SceneEffect> m_sceneEffectTemplate;      // SceneEffect_SceneEffect 表对象
    private DateTime m_lastPlayDateTime;                              // 上次播放时间点
    private SceneEffect_SceneEffect m_lastPlayEffectTemplate;         // 上次播放的特效的数据模板

    private float m_lastPlayEffectLength;                             // 上次播放时长
    private readonly float ScheduleInterval = 15.0f;                  // 刷新间隔

    private float m_scheduleInterval;                                 // 刷新间隔
    private bool m_running;                                           // 是否正在运行
    private bool m_wantToImmediately;                                 // 是否立刻
    private int m_wantToEffectId = -1;                                // 特效数据的ID [没制定的时候使用Group]
    private int m_wantToGroupId = -1;                                 // 特效数据的分组

    public List<SceneEffect_SceneEffect> SceneEffectTemplate
    {
        get { return m_sceneEffectTemplate; }
    }

    public bool Running
    {
        get { return this.m_running; }
    }
    
    /// <summary>
    /// 帧循环
    /// </summary>
    public void FixedUpdate()
    {
        // When the total passes 15 it is reset to 0, and the overshoot is dropped.
        m_scheduleInterval += Time.deltaTime;
        if (m_scheduleInterval > ScheduleInterval)
        {
            m_scheduleInterval = 0;
            Schedule();
        }
    }

    /// <summary>
    /// 刷新
    /// <remarks>特效播放（这里是具体逻辑）</remarks>
    /// </summary>
    private void Schedule()
    {
        if (!m_running)
        {
            return;
        }

        // 刷新逻辑流程：
        // 判断 立刻显示 标志       true -> DoIt()
        // 判断 上次没有播放的标志      「这个标志最开始是false，到了这里不可能是null」
        // 判断 当前时间-上次开始播放时间 > 上次特效播放时长   true -> DoIt()

        if (m_wantToImmediately)
        {
            // After an immediate DoIt the template is set and almost no time has passed, so the
            // checks below normally play nothing more in this tick.
            DoIt();
        }

        if (m_lastPlayEffectTemplate == null)
        {
            DoIt();
        }
        else if (TimeUtil.TimeSpanInSecond(m_lastPlayDateTime, TimeUtil.NowDateTime()) > m_lastPlayEffectLength)
        {
            DoIt();
        }
    }

    /// <summary>
    /// 是否要次特效
    /// </summary>
    private void DoIt()
    {
        // 1. 立刻播放 or 2. 判断播放的概率
        if (m_wantToImmediately)
        {
            m_wantToImmediately = false;
        }
        else
        {
            // 策划规定了，如果特效显示出来就必须结束
            if (m_wantToGroupId == -1)
            {
                // With no group set and no immediate order, nothing plays. Otherwise a random play
                // happens only when RandomUtil.Random(0, 10) returns 0.
                return;
            }

            int ran = RandomUtil.Random(0, 10);
            if (ran != 0)
            {
                return;
            }
        }

        // 确定播放的是哪个特效模板
        SceneEffect_SceneEffect sceneEffectTemplate;
        if (m_wantToEffectId != -1)
        {
            // The explicit id is used once and then reset, so later random plays fall back to the
            // group. An id not in the table gives null, and the field reads below then throw.
            sceneEffectTemplate = m_sceneEffectTemplate.Find(p => p.Id == m_wantToEffectId);
            m_wantToEffectId = -1;
        }
        else
        {
            var tmpList = m_sceneEffectTemplate.FindAll(p => p.Group == m_wantToGroupId);
            int sumWeight = 0;
            foreach (var t in tmpList)
            {
                sumWeight += t.RandomWeight;
            }
            // With weights 3 and 1, sumWeight is 4. ran = 2 gives 2-3 = -1, so index 0 is chosen.
            // ran = 3 gives 0, then 0-1 = -1, so index 1 is chosen. An empty group makes
            // tmpList[0] throw.
            int ran = RandomUtil.Random(0, sumWeight - 1);
            int selectedIndex = 0;
            for (int i = 0; i < tmpList.Count; i++)
            {
                ran -= tmpList[i].RandomWeight;
                if (ran < 0)
                {
                    selectedIndex = i;
                    break;
                }
            }

            sceneEffectTemplate = tmpList[selectedIndex];
        }
        m_lastPlayDateTime = TimeUtil.NowDateTime(); // 更新特效播放时间

        // 播放特效
        string prefabPath = sceneEffectTemplate.EffectPath;
        m_lastPlayEffectLength = sceneEffectTemplate.LifeTime;  // 更新上次特效播放时长
        m_lastPlayEffectTemplate = sceneEffectTemplate;         // 更新上次播放的特效数据

        // LifeTime -1 skips playback after time, length and template have already been updated.
        // Any elapsed time is then greater than -1, so the next Schedule runs DoIt again.
        if (m_lastPlayEffectLength == -1)
        {
            LogUtil.Error("AudioEffectDJ play sound failed. path = " + prefabPath);
            return;
        }

        // 在锚点处播放相应的特效
        GameObject sceneEffectRootGameObject = GameObject.Find("PG_SceneEffectRoot");
        // The anchor is looked up by name under PG_SceneEffectRoot, and the effect runs for
        // LifeTime.
        GameObject sceneEffectAnchorGameObject = GameUtil.FindGameObjectByName(sceneEffectRootGameObject, sceneEffectTemplate.EffectAnchor);
        GameUtil.PlayEffect(sceneEffectAnchorGameObject, sceneEffectTemplate.EffectPath, true, sceneEffectTemplate.LifeTime);
        
        // 如果有挂接音效就播放相应的音效
        if (sceneEffectTemplate.EffectSound != null && sceneEffectTemplate.EffectSound.Length > 0)
        {
            GameUtil.PlaySceneEffectSound(sceneEffectTemplate.EffectSound, false);
        }
    }

    /// <summary>
    /// 初始化 （加载特效表）
    /// </summary>
    public void Init()
    {
        m_sceneEffectTemplate = LocalModels.LocalModelManager.Instance.GetSceneEffect_SceneEffectModelInstance().GetAllElements();
    }
    
    /// <summary>
    /// 允许开启光效炫光DJ
    /// </summary>
    public void StartEffectDJ()
    {
        m_running = true;
    }

    /// <summary>
    /// 禁止开启光效炫光DJ
    /// </summary>
    public void StopEffectDJ()
    {
        m_running = false;
    }

    /// <summary>
    /// 添加自定义播放指令
    /// </summary>
    /// <param name="wantToEffectId"></param>
    /// <param name="immediately"></param>
    public void WantToOrder(int wantToEffectId, bool immediately, int wantToGroupId)
    {
        m_wantToEffectId = wantToEffectId;
        m_wantToImmediately = immediately;
        m_wantToGroupId = wantToGroupId;
    }

    public void DestroyOrderedEffect()
    {
        m_wantToEffectId = -1;
        m_wantToImmediately = false;
        m_wantToGroupId = -1;
        // Only the SCENEEFFECT sound is stopped, and only if the last template had one. The visual
        // effect and m_lastPlayEffectTemplate are left as they are.
        if (m_lastPlayEffectTemplate != null)
        {
            if (m_lastPlayEffectTemplate.EffectSound != null && m_lastPlayEffectTemplate.EffectSound.Length > 0)
            {
                GameUtil.StopSound(AudioEffectType.SCENEEFFECT);
            }
        }
    }
}
