/*
 * Level-gated logging helpers and small Unity components for frame timing and sound playback.
 * LogUtil prefixes messages with the local time and sends them to LogUtilServer or the Unity
 * console; its timestamp log keeps static state and buffers lines until flushed.
 * AudioEffectManager loads a clip, builds a GameObject with an AudioSource and an AudioEffect,
 * tracks it in a list and reapplies volume and speed when settings change; AudioEffect times its
 * own lifetime and destroys its object. AudioEffectDJ polls once a second and asks the
 * AudioEffectManager singleton to play a sound picked by id, group or type.
 */
using NetMessageCommon;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

public class LogUtil
{
    /// <summary>
    /// A call passes when the configured LogLevel compares less than or equal to the call's level,
    /// so raising the configured level silences every level that compares below it.
    /// </summary>
    protected static bool fitLevel(NetMessageCommon.LogLevel logLevel)
    {
        return Singleton<GameConfig>.getSingleton().LogLevel <= logLevel;
    }

    #region Debug
    public static void debug(object message)
    {
        if (fitLevel(NetMessageCommon.LogLevel.Debug))
        {
            LogUtilServer.All.Debug("[" + TimeUtil.NowDateTime().ToLocalTime() + "] " + message);
        }
    }

    public static void debug(object message, params object[] args)
    {
        if (fitLevel(NetMessageCommon.LogLevel.Debug))
        {
            // message.ToString() is used as the format string, so its placeholders must match args
            // or string.Format throws FormatException.
            LogUtilServer.All.Debug("[" + TimeUtil.NowDateTime().ToLocalTime() + "] " + string.Format(message.ToString(), args));
        }
    }
    #endregion
    #region Info
    public static void Info(object message)
    {
        if (fitLevel(NetMessageCommon.LogLevel.Info))
        {
            LogUtilServer.All.Info("[" + TimeUtil.NowDateTime().ToLocalTime() + "] " + message);
        }
    }
    public static void Info(object message, params object[] args)
    {
        if (fitLevel(NetMessageCommon.LogLevel.Info))
        {
            LogUtilServer.All.InfoFormat("[" + TimeUtil.NowDateTime().ToLocalTime() + "] " + string.Format(message.ToString(), args));
           
        }
    }
    #endregion
    #region Error
    public static void ErrorWithoutStack(object message)
    {
        if (fitLevel(NetMessageCommon.LogLevel.ErrorWithoutStack))
        {
            // Unlike Error below, no StackTrace is built here; the color tag is Unity rich-text
            // markup that tints the line yellow.
            LogUtilServer.All.Error("<color=#FFFF00>[" + TimeUtil.NowDateTime().ToLocalTime() + "] " + "[ERROR]  " + message + "</color>");
        }
    }

    public static void ErrorWithoutStack(object message, params object[] args)
    {
        if (fitLevel(NetMessageCommon.LogLevel.ErrorWithoutStack))
        {
            string format = "[ERROR]  " + message.ToString();
            LogUtilServer.All.Info("<color=#FFFF00>[" + TimeUtil.NowDateTime().ToLocalTime() + "] " + string.Format(format, args) + "</color>");
        }
    }
    #region ErrorWithoutStack

    /// <summary>
    /// 输出LogError，并且有调用堆栈信息
    /// </summary>
    /// <param name="message"></param>
    public static void Error(object message)
    {
        if (fitLevel(NetMessageCommon.LogLevel.Error))
        {
            // StackTrace(true) asks for file and line info where symbols allow; the newline before
            // it puts the trace on its own lines under the message.
            var stackTrace = new System.Diagnostics.StackTrace(true);
            message = message + "\n";
            message = message + stackTrace.ToString();
            // Goes straight to the Unity console rather than LogUtilServer.
            UnityEngine.Debug.LogError("[" + TimeUtil.NowDateTime().ToLocalTime() + "] " + "[ERROR]  " + message);
        }
    }

    public static void Error(object message, params object[] args)
    {
        if (fitLevel(NetMessageCommon.LogLevel.Error))
        {
            string format = "[ERROR]  " + message.ToString();
            UnityEngine.Debug.LogError("[" + TimeUtil.NowDateTime().ToLocalTime() + "] " + string.Format(format, args));
        }
    }
    #endregion
    /// <summary>
    /// Not gated by fitLevel: a timestamped marker line is logged first, then the exception itself
    /// with the given Unity object as its context.
    /// </summary>
    public static void Exception(System.Exception exception, UnityEngine.Object context)
    {
        UnityEngine.Debug.Log("[" + TimeUtil.NowDateTime().ToLocalTime() + "]" + " [EXCEPTION]");
        UnityEngine.Debug.LogException(exception, context);
    }
    #endregion
    #region Warning
    public static void Warning(object message)
    {
        if (fitLevel(NetMessageCommon.LogLevel.Warning))
        {
            UnityEngine.Debug.LogWarning("[" + TimeUtil.NowDateTime().ToLocalTime() + "] " + "[WARNING]  " + message);
        }
    }

    public static void Warning(object message, params object[] args)
    {
        if (fitLevel(NetMessageCommon.LogLevel.Warning))
        {
            string format = "[WARNING]  " + message.ToString();
            UnityEngine.Debug.LogWarning("[" + TimeUtil.NowDateTime().ToLocalTime() + "] " + string.Format(format, args));
        }
    }
    #endregion
    /// <summary>
    /// Only Debug and Info produce output; any other level passed here is dropped without a
    /// message.
    /// </summary>
    public static void InfoOrDebug(object message, LogLevel logLevel)
    {
        switch (logLevel)
        {
            case NetMessageCommon.LogLevel.Debug:
                LogUtil.debug(message);
                break;
            case NetMessageCommon.LogLevel.Info:
                LogUtil.Info(message);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Shared static state of the timestamp log: the time of the previous stamp and the buffered
    /// lines awaiting LogTimeStampFlush.
    /// </summary>
    static DateTime m_lastTimeStampTime = DateTime.MinValue;
    static List<string> m_timeStampLogs = new List<string>();
    public static void LogTimeStamp(string flag, bool immediatelyWrite = false, LogLevel logLevel = LogLevel.Info)
    {
        DateTime now = TimeUtil.NowDateTime();
        // {0,-45} left-aligns the flag in a 45-character field so the timestamps after it line up;
        // fffffff below prints seven fractional-second digits.
        string log = string.Format("TimeStamp : \t{0,-45}\t", flag);
        log += now.ToString("yyyy-MM-dd HH:mm:ss fffffff");
        // MinValue marks that no stamp was taken since LogTimeStampStart, so that stamp has no
        // interval. Stamps at 10:00:00.000 and 10:00:00.250 give Interval(milliSecond) = 250 on
        // the second line.
        if (m_lastTimeStampTime != DateTime.MinValue)
        {
            double interval = (now - m_lastTimeStampTime).TotalMilliseconds;
            log += "\t Interval(milliSecond) = " + interval;
        }

        // Buffered lines ignore logLevel here; the level passed to LogTimeStampFlush decides how
        // they are written.
        if (immediatelyWrite == true)
        {
            LogUtil.InfoOrDebug(log, logLevel);
        }
        else
        {
            m_timeStampLogs.Add(log);
        }
        // Updated in both branches so intervals measure stamp to stamp whether a line was written
        // or buffered.
        m_lastTimeStampTime = now;
    }

    /// <summary>
    /// Resets only the interval baseline; lines already buffered stay until flushed.
    /// </summary>
    public static void LogTimeStampStart()
    {
        m_lastTimeStampTime = DateTime.MinValue;
    }

    /// <summary>
    /// Writes buffered lines in stamp order and then clears the buffer, so a second flush writes
    /// nothing old.
    /// </summary>
    public static void LogTimeStampFlush(LogLevel logLevel = LogLevel.Info)
    {
        foreach (string log in m_timeStampLogs)
        {
            LogUtil.InfoOrDebug(log, logLevel);
        }
        m_timeStampLogs.Clear();
    }
    public static string getExtendDataPath()
    {
        string path;
        // A Windows player uses the working directory; every other platform, the editor included,
        // gets Application.persistentDataPath.
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsPlayer)
        {
            path = Environment.CurrentDirectory;
        }
        else
        {
            path = UnityEngine.Application.persistentDataPath;
        }
        return path;
    }
}

/// <summary>
/// Measures frames per second over windows of at least updateInterval seconds and draws the value
/// near the lower-right corner.
/// </summary>
public class RenderStats : MonoBehaviour 
{
	private float frames;
	private float timeDelta;
    private float updateInterval = 0.2f;
	private int fps ;
	
	
	// Use this for initialization
	void Start () 
	{
		timeDelta = 0;
	}

    // Update is called once per frame
	void Update () 
	{
        // Unscaled time keeps the reading independent of Time.timeScale, so slow motion or a zero
        // time scale does not distort it.
        timeDelta += Time.unscaledDeltaTime;
	    frames ++;
        if (timeDelta >= updateInterval)
		{
            // Average over the window, truncated: 13 frames in 0.21 s gives 61.9, shown as 61.
            // Both counters reset so each window stands alone.
            fps = (int)(frames / timeDelta);
			frames = 0;
            timeDelta = 0;
		}
	}
	
	
	void OnGUI ()
	{
		GUI.color = Color.yellow;

        // This changes the shared GUI.skin label style, so other labels drawn with that skin get
        // the same font size.
        GUI.skin.label.fontSize = 48;
        // The 250 by 200 box sits flush against the right edge, 200 pixels up from the bottom.
        GUI.Label(new Rect(Screen.width - 250, Screen.height - 200, 250,200), "FPS : " + fps.ToString());
	}
}
/// <summary>
/// Keeps Application.targetFrameRate at the value held on this component.
/// </summary>
public class RenderUtil : MonoBehaviour
{
    public int m_TargetFrameRate = 30;

    public int TargetFrameRate
    {
        get { return m_TargetFrameRate; }
        set
        {
            m_TargetFrameRate = value;
            UnityEngine.Application.targetFrameRate = m_TargetFrameRate;
        }
    }
    
    void Awake()
    {
    }
    
    void Update()
    {
        // Reapplied every frame, so edits to the public field take effect and any other write to
        // Application.targetFrameRate is overwritten on the next frame.
        UnityEngine.Application.targetFrameRate = TargetFrameRate;
    }
}

/// <summary>
/// When created by AudioEffectManager.PlayAudioEffect it sits on the same GameObject as the
/// AudioSource it controls, so destroying audioSourceGameObject destroys this component too.
/// </summary>
public class AudioEffect : MonoBehaviour
{
    public string path;
    public GameObject audioSourceGameObject;
    public NetMessageCommon.AudioEffectType audioEffectType;
    protected float m_volume = 1.0f;
    /// <summary>
    /// Seconds until FixedUpdate destroys the sound; zero or below, as kept for endless loops,
    /// disables the timer.
    /// </summary>
    public float m_lifeTime = -1.0f;
    protected bool m_pause;
    protected float m_pauseTime;
    protected int m_pauseSamples;
    protected bool m_forceNoSound = false;
    protected bool m_block = false;
    public int runTimeId;
    /// <summary>
    /// Static counter shared by all instances; each construction takes the current value and
    /// increments it, giving runTimeId 0, 1, 2 in creation order.
    /// </summary>
    protected static int ms_runTimeIdCounter = 0;

    public AudioEffect()
    {
        runTimeId = ms_runTimeIdCounter++;
    }
    
    public bool isValid()
    {
        // Unity's object bool conversion turns false once the GameObject is destroyed, which is
        // how AudioEffectManager.update finds finished sounds.
        return audioSourceGameObject ? true : false;
    }
    
    public void pause()
    {
        AudioSource audio = audioSourceGameObject.GetComponent<AudioSource>();
        // The playhead is stored so FixedUpdate can hold it in place while paused.
        m_pauseTime = audio.time;
        audio.Pause();
        m_pause = true;
    }
    
    public void resume()
    {
        AudioSource audio = audioSourceGameObject.GetComponent<AudioSource>();
        audio.UnPause();
        m_pause = false;
    }
    
    public void FixedUpdate()
    {
        // While paused, the playhead is reset to the stored position each fixed step and the
        // lifetime timer below does not advance.
        if (m_pause)
        {
            AudioSource audio = audioSourceGameObject.GetComponent<AudioSource>();
            audio.time = m_pauseTime;
        }

        if (!m_pause && m_lifeTime>0)
        {
            // Lifetime counts fixed-step time, not audio time, so a pitch change through setSpeed
            // does not shorten or lengthen it.
            m_curTime += Time.fixedDeltaTime;
            if (m_curTime >= m_lifeTime)
            {
                destory();
                m_curTime= 0;
            }
        }

    }
    
    public float GetRemainTime()
    {
        AudioSource audio = audioSourceGameObject.GetComponent<AudioSource>();
        // For a looping clip this is the time left in the current pass, not in the whole lifetime.
        return audio.clip.length - audio.time;
    }
    
    public void setVolume(float volume)
    {
        if (isValid())
        {
            AudioSource audio = audioSourceGameObject.GetComponent<AudioSource>();
            audio.volume = volume;
            // m_volume keeps the last requested level so setForceNoSound(false) can restore it
            // after muting to 0.
            m_volume = volume;
        }
    }
    
    public void setSpeed(float speed)
    {
        if (isValid())
        {
            AudioSource audio = audioSourceGameObject.GetComponent<AudioSource>();
            audio.pitch = speed;
        }
    }
    
    public void setForceNoSound(bool forceNoSound)
    {
        if (isValid())
        {
            m_forceNoSound = forceNoSound;
            AudioSource audio = audioSourceGameObject.GetComponent<AudioSource>();
            audio.volume = m_forceNoSound ? 0 : m_volume;
        }
    }
    
    public float m_curTime = 0.0f;
    
    /// <summary>
    /// Blocking pauses socket receive dispatch until destory, or destruction of the effect's
    /// GameObject, releases it.
    /// </summary>
    public void SetBlock(bool block)
    {
        m_block = block;
        // Only true calls into GameUtil; passing false just clears the flag, after which OnDestroy
        // and destory skip the release.
        if (m_block) 
        {
            GameUtil.setSocketClientBlockReciveDispatch(m_block);
        }
    }

    /// <summary>
    /// Runs however the object is destroyed, so a blocking sound releases dispatch even without
    /// destory; clearing m_block keeps the two paths from releasing twice.
    /// </summary>
    void OnDestroy()
    {
        if (m_block)
        {
            GameUtil.setSocketClientBlockReciveDispatch(false);
            m_block = false;
        }
    }

    public void destory()
    {
        if (m_block)
        {
            GameUtil.setSocketClientBlockReciveDispatch(false);
            m_block = false;
        }
        if (audioSourceGameObject)
        {
            // Destroy takes effect at the end of the frame; when this component lives on that
            // object, its OnDestroy follows and finds m_block already false.
            Destroy(audioSourceGameObject);
        }
    }
}
/// <summary>
/// Plays background music or random effects from the sound template list: callers state what they
/// want, and FixedUpdate checks once a second whether to start the next sound.
/// </summary>
public class AudioEffectDJ : MonoBehaviour
{
    List<LocalModels.Bean.Sound_Sound> m_soundMenuTemplate;
    public List<LocalModels.Bean.Sound_Sound> SoundMenuTemplate
    {
        get { return m_soundMenuTemplate; }
    }

    /// <summary>
    /// Time each effect type was last started; Schedule reads the entry for the last sound's type,
    /// which DoIt writes before it sets m_lastPlaySoundTemplate, so that key is present.
    /// </summary>
    Dictionary<NetMessageCommon.AudioEffectType, DateTime> m_lastPlayDateTimeDict = new Dictionary<AudioEffectType, DateTime>();
    LocalModels.Bean.Sound_Sound m_lastPlaySoundTemplate;
    float m_lastPlaySoundLength = 0.0f;
    float m_scheduleInterval = 0.0f;
    readonly float ScheduleInterval = 1.0f;
    bool m_running = false;
    public bool Running
    {
        get { return m_running; }
    }
    NetMessageCommon.AudioEffectType m_wantToAudioEffectType = NetMessageCommon.AudioEffectType.NONE;
    public NetMessageCommon.AudioEffectType WantToAudioEffectType
    {
        get { return m_wantToAudioEffectType; }
    }
    /// <summary>
    /// -1 means no specific sound or group is requested.
    /// </summary>
    int m_wantToSoundId = -1;
    bool m_wantToImmediately = false;
    int m_wantToGroupId = -1;

    public void FixedUpdate()
    {
        // Time.deltaTime read inside FixedUpdate is the fixed step, so Schedule runs on the first
        // fixed step after more than ScheduleInterval seconds add up.
        m_scheduleInterval += Time.deltaTime;
        if (m_scheduleInterval>ScheduleInterval)
        {
            m_scheduleInterval = 0.0f;
            Schedule();
        }
    }
    void Schedule()
    {
        if (!m_running)
            return;
        // An immediate order plays now even if the previous sound has not finished.
        if (m_wantToImmediately)
        {
            DoIt();
        }
        // Otherwise the next pick waits until the seconds since the last sound started exceed its
        // length.
        if (m_lastPlaySoundTemplate == null)
        {
            DoIt();
        }
        else if (TimeUtil.TimeSpanInSecond(m_lastPlayDateTimeDict[(NetMessageCommon.AudioEffectType)m_lastPlaySoundTemplate.AudioEffectType],TimeUtil.NowDateTime()) > m_lastPlaySoundLength)
        {
            DoIt();
        }
    }
    void DoIt()
    {
        // The immediate flag is consumed here and the want and random checks below are skipped.
        if (m_wantToImmediately)
        {
            m_wantToImmediately = false;
        }
        else
        {
            // A non-immediate play needs a wanted group or type; with neither, nothing plays even
            // when a sound id was ordered.
            if (m_wantToGroupId == -1 && m_wantToAudioEffectType == NetMessageCommon.AudioEffectType.NONE)
                return;
            // Unless background music is wanted, a play goes ahead only when the draw is 0, so
            // most schedules play nothing and effects come sporadically.
            if ((m_wantToAudioEffectType != NetMessageCommon.AudioEffectType.BACKGROUNDMUSIC)) {
                int randomValue = RandomUtil.Random(0, 10);
                if (randomValue != 0)
                    return;
            }
        }

        LocalModels.Bean.Sound_Sound theOneShouldBePlaySound;
        // Priority: an ordered sound id, then a group, then the wanted type. An order is used once
        // and cleared; an unknown id gives null from Find, which the check below catches.
        if (m_wantToSoundId != -1)
        {
            theOneShouldBePlaySound = SoundMenuTemplate.Find(p => p.Id == m_wantToSoundId);
            m_wantToSoundId = -1;
        }
        else
        {
            List<LocalModels.Bean.Sound_Sound> candidateGroup;
            if (m_wantToGroupId != -1)
                candidateGroup = SoundMenuTemplate.FindAll(p => p.Group == m_wantToGroupId);
            else
                candidateGroup = SoundMenuTemplate.FindAll(p => p.AudioEffectType == (int)m_wantToAudioEffectType);
            if (candidateGroup.Count == 0)
                return;
            int weightTotal = 0;
            foreach (LocalModels.Bean.Sound_Sound candidate in candidateGroup)
            {
                weightTotal += candidate.RandomWeight;
            }
            // Weighted pick: subtract weights in order and take the first candidate where the
            // value drops below zero. With weights 3, 1, 2 and a draw of 3: 3-3=0, then 0-1=-1, so
            // index 1 is picked. An empty candidate list returns before this point.
            int randomValue = RandomUtil.Random(0, weightTotal - 1);
            // Stays 0 if no subtraction goes below zero.
            int selectedIndex = 0;
            for (int i = 0; i < candidateGroup.Count; i++)
            {
                randomValue -= candidateGroup[i].RandomWeight;
                if (randomValue < 0)
                {
                    selectedIndex = i;
                    break;
                }
            }
            theOneShouldBePlaySound = candidateGroup[selectedIndex];
        }
        if (theOneShouldBePlaySound == null)
            return;


        // The picked sound's own type, not the wanted one, decides which manager call is used and
        // which timestamp entry is updated.
        NetMessageCommon.AudioEffectType audioEffectType = (NetMessageCommon.AudioEffectType)theOneShouldBePlaySound.AudioEffectType;
        if (m_lastPlayDateTimeDict.ContainsKey(audioEffectType))
        {
            m_lastPlayDateTimeDict[audioEffectType] = TimeUtil.NowDateTime();
        }
        else
        {
            m_lastPlayDateTimeDict.Add(audioEffectType, TimeUtil.NowDateTime());
        }

        string soundPath = theOneShouldBePlaySound.SoundPath;
        // StartPlayBackgroundMusic returns the remaining time instead of restarting when the same
        // track is already playing.
        if (audioEffectType == NetMessageCommon.AudioEffectType.BACKGROUNDMUSIC)
            m_lastPlaySoundLength = Singleton<AudioEffectManager>.getSingleton().StartPlayBackgroundMusic(soundPath);
        else
            m_lastPlaySoundLength = Singleton<AudioEffectManager>.getSingleton().StartPlayDefaultAudioEffect(soundPath);
        // Recorded even when the play failed; the -1 length is then exceeded at once, so the next
        // schedule tries again.
        m_lastPlaySoundTemplate = theOneShouldBePlaySound;
        if (m_lastPlaySoundLength == -1.0f)
        {
            LogUtil.Error("AudioEffectDJ play sound failed. path = " + soundPath);
        }
    }

    /// <summary>
    /// DoIt searches this list, so Init has to run before the DJ plays anything or the search would
    /// hit a null list.
    /// </summary>
    public void Init()
    {
        m_soundMenuTemplate = LocalModels.LocalModelManager.Instance.GetSound_SoundModelInstance().GetAllElements();
    }

    public void StartDJ()
    {
        m_running = true;
    }
    public void StopDJ()
    {
        m_running = false;
    }
    public void WantToMusicRandom()
    {
        m_wantToAudioEffectType = NetMessageCommon.AudioEffectType.BACKGROUNDMUSIC;
    }
    public void WantToNoiseRandom()
    {
        m_wantToAudioEffectType = NetMessageCommon.AudioEffectType.DEFAULTAUDIOEFFECT;
    }
    /// <summary>
    /// With immediately false the order still waits for the previous sound, needs a wanted group or
    /// type, and outside background music passes the random gate.
    /// </summary>
    public void WantToOrder(int wantToSoundId, bool immediately)
    {
        m_wantToSoundId = wantToSoundId;
        m_wantToImmediately = immediately;
    }

    /// <summary>
    /// The group stays until replaced by another id or -1; DontWantAnything does not clear it, and
    /// it outranks the wanted type in DoIt.
    /// </summary>
    public void WantToGroup(int wantToGroupId)
    {
        m_wantToGroupId = wantToGroupId;
    }
    public void DontWantAnything()
    {
        m_wantToAudioEffectType = NetMessageCommon.AudioEffectType.NONE;
    }
}
/// <summary>
/// Owns every sound it starts and the per-type volume, factor and enabled settings; its owner has
/// to call update periodically for setting changes and cleanup to reach playing sounds.
/// </summary>
public class AudioEffectManager
{
    protected List<AudioEffect> m_allAudioEffects;

    public AudioEffectManager()
    {
        m_allAudioEffects = new List<AudioEffect>();
        m_effectSpeed = 1.0f;
        // All four types are seeded because PlayAudioEffect indexes m_effectVolumes directly,
        // which throws KeyNotFoundException for a missing key.
        m_volumeFactors = new Dictionary<AudioEffectType, float>()
        {
            {AudioEffectType.DEFAULTAUDIOEFFECT, 1.0f},
            {AudioEffectType.BACKGROUNDMUSIC, 1.0f},
            {AudioEffectType.SCENEEFFECT, 1.0f},
            {AudioEffectType.GUIDETALK, 1.0f},
        };

        m_effectVolumes = new Dictionary<AudioEffectType, float>()
        {
            {AudioEffectType.DEFAULTAUDIOEFFECT, 1.0f},
            {AudioEffectType.BACKGROUNDMUSIC, 1.0f},
            {AudioEffectType.SCENEEFFECT, 1.0f},
            {AudioEffectType.GUIDETALK, 1.0f},
        };
        m_effectEnableds = new Dictionary<AudioEffectType, bool>()
        {
            {AudioEffectType.DEFAULTAUDIOEFFECT, true},
            {AudioEffectType.BACKGROUNDMUSIC, true},
            {AudioEffectType.SCENEEFFECT, true},
            {AudioEffectType.GUIDETALK, true},
        };
        // Config factors apply to default effects and background music; scene effects and guide
        // talk keep 1.0.
        SetAudioEffectVolumeFactor(AudioEffectType.DEFAULTAUDIOEFFECT, Singleton<GameConfig>.getSingleton().DefaultAudioEffectFactor);
        SetAudioEffectVolumeFactor(AudioEffectType.BACKGROUNDMUSIC, Singleton<GameConfig>.getSingleton().BackgroundMusicFactor);
    }
    protected Dictionary<AudioEffectType, float> m_volumeFactors;
    /// <summary>
    /// Factors are read when a sound starts and on dirty updates; setting one does not mark the
    /// settings dirty by itself.
    /// </summary>
    public void SetAudioEffectVolumeFactor(AudioEffectType audioEffectType, float factor)
    {
        if (m_volumeFactors.ContainsKey(audioEffectType))
        {
            m_volumeFactors[audioEffectType] = factor;
        }
        else
        {
            m_volumeFactors.Add(audioEffectType,factor);
        }
    }
    public float GetAudioEffectVolumeFactor(AudioEffectType audioEffectType)
    {
        if (m_volumeFactors.ContainsKey(audioEffectType))
        {
            return m_volumeFactors[audioEffectType];
        }
        return 1.0f;
    }
    /// <summary>
    /// Background music is left out; only the three effect types change.
    /// </summary>
    public void SetAllAudioEffect(float volume)
    {
        SetAudioEffectVolume(AudioEffectType.DEFAULTAUDIOEFFECT,volume);
        SetAudioEffectVolume(AudioEffectType.SCENEEFFECT, volume);
        SetAudioEffectVolume(AudioEffectType.GUIDETALK, volume);
    }
    protected Dictionary<AudioEffectType, float> m_effectVolumes;
    public void SetAudioEffectVolume(AudioEffectType audioEffectType, float volume)
    {
        if (m_effectVolumes.ContainsKey(audioEffectType))
        {
            m_effectVolumes[audioEffectType] = volume;
        }
        else
        {
            m_effectVolumes.Add(audioEffectType,volume);
        }
        m_effectSettingDirty = true;
    }
    public float GetAudioEffectVolume(AudioEffectType audioEffectType)
    {
        if (m_effectVolumes.ContainsKey(audioEffectType))
        {
            return m_effectVolumes[audioEffectType];
        }
        return 1.0f;
    }
    protected Dictionary<AudioEffectType, bool> m_effectEnableds;
    public void SetAudioEffectEnable(AudioEffectType audioEffectType, bool enable)
    {
        if (m_effectEnableds.ContainsKey(audioEffectType))
        {
            m_effectEnableds[audioEffectType] = enable;
        }
        else
        {
            m_effectEnableds.Add(audioEffectType, enable);
        }
        m_effectSettingDirty = true;
    }
    public bool GetAudioEffectEnable(AudioEffectType audioEffectType)
    {
        // A type never set counts as enabled.
        return m_effectEnableds.ContainsKey(audioEffectType) ? m_effectEnableds[audioEffectType] : true;
    }
    public float StartPlayDefaultAudioEffect(string path, bool block = false)
    {
        return PlayAudioEffect(AudioEffectType.DEFAULTAUDIOEFFECT, path,1, block);
    }
    public float StartPlaySceneEffectAudioEffect(string path, bool block = false)
    {
        return PlayAudioEffect(AudioEffectType.SCENEEFFECT, path, 1, block);
    }
    public float StartPlayGuideTalkAudioEffect(string path, bool block = false)
    {
        return PlayAudioEffect(AudioEffectType.GUIDETALK, path, 1, block);
    }
    /// <summary>
    /// A different path stops every background sound first, so the new track replaces the old one.
    /// </summary>
    public float StartPlayBackgroundMusic(string path)
    {
        foreach (AudioEffect audioEffect in m_allAudioEffects)
        {
            if (audioEffect.audioEffectType == AudioEffectType.BACKGROUNDMUSIC)
            {
                if (audioEffect.path.Equals(path))
                {
                    return audioEffect.GetRemainTime();
                }
            }
        }

        StopBackgroundMusic();
        return PlayAudioEffect(AudioEffectType.BACKGROUNDMUSIC, path, 1, false);
    }
    public void StopBackgroundMusic()
    {
        StopAudioEffect(AudioEffectType.BACKGROUNDMUSIC);
    }
    public void StopAudioEffect(AudioEffectType audiotype)
    {
        // Removal waits for a second loop because changing a List during foreach throws
        // InvalidOperationException.
        List<AudioEffect> RemoveList = new List<AudioEffect>();

        foreach (AudioEffect audioEffect in m_allAudioEffects)
        {
            if (audioEffect.audioEffectType == audiotype)
            {
                audioEffect.destory();
                RemoveList.Add(audioEffect);
            }
        }
        foreach (AudioEffect audioEffect in RemoveList)
        {
            m_allAudioEffects.Remove(audioEffect);
        }
    }
    protected float PlayAudioEffect(AudioEffectType audioEffectType, string path, int loopTimes, bool block)
    {
        AudioClip globalEffect;
        object orign = ResourcesManager.Load(path, typeof(AudioClip), true);
        globalEffect = (AudioClip)orign;

        // A failed load returns -1, which AudioEffectDJ treats as a failed play.
        if (globalEffect == null)
        {
            LogUtil.Error("asset not found:" + path);
            return -1.0f;
        }

        GameObject go = new GameObject("EffectSoundSource");
        AudioSource audio = go.AddComponent<AudioSource>();
        audio.pitch = 1.0f;
        audio.clip = globalEffect;
        audio.loop = false;
        audio.Play();
        AudioEffect re = go.AddComponent<AudioEffect>();
        re.audioSourceGameObject = go;
        re.audioEffectType = audioEffectType;
        re.path = path;
        // SetBlock(true) holds socket receive dispatch for as long as this sound lives.
        re.SetBlock(block);
        // 0 or below loops with no lifetime; above 1 loops until the lifetime, e.g. a 2.5 s clip
        // with 3 gives 7.5 s; exactly 1 plays once, timed to the clip length. The public StartPlay
        // calls all pass 1.
        if (loopTimes <= 0)
            audio.loop = true;
        else if (loopTimes>1)
        {
            audio.loop = true;
            re.m_lifeTime = audio.clip.length * loopTimes;
        }
        else
        {
            re.m_lifeTime = audio.clip.length;
        }
        float volumeFactor = GetAudioEffectVolumeFactor(audioEffectType);
        // The type's volume times its factor, or 0 when disabled: 0.8 and 0.5 give 0.4.
        re.setVolume(GetAudioEffectEnable(audioEffectType) ? m_effectVolumes[audioEffectType] * volumeFactor : 0);
        re.setSpeed(m_effectSpeed);
        m_allAudioEffects.Add(re);

        LogUtil.Info("PlaySound soundPath = " + path);
        // The single-pass clip length is returned whatever loopTimes was.
        return audio.clip.length;
    }

    public void update(float delta)
    {
        // Effects whose GameObject is gone, by lifetime or otherwise, are collected and removed
        // after the loop, as in StopAudioEffect.
        List<AudioEffect> needRemove = new List<AudioEffect>();
        foreach (AudioEffect audioEffect in m_allAudioEffects)
        {
            if (!audioEffect.isValid())
            {
                needRemove.Add(audioEffect);
                continue;
            }

            // Settings are reapplied to every live effect only when something changed since the
            // last call.
            if (m_effectSettingDirty)
            {
                if (!GetAudioEffectEnable(audioEffect.audioEffectType))
                {
                    audioEffect.setVolume(0);
                }
                else
                {
                    audioEffect.setVolume(GetAudioEffectVolume(audioEffect.audioEffectType) * GetAudioEffectVolumeFactor(audioEffect.audioEffectType));
                }
                audioEffect.setSpeed(m_effectSpeed);
            }
        }
        foreach (AudioEffect audioEffect in needRemove)
        {
            m_allAudioEffects.Remove(audioEffect);
        }
        // Cleared after the pass; sounds started later take current settings from PlayAudioEffect.
        m_effectSettingDirty = false;
    }
    protected float m_effectSpeed;
    protected bool m_effectSettingDirty;

    public void SetEffectPlaySpeed(float speed)
    {
        m_effectSpeed = speed;
        m_effectSettingDirty = true;
    }
}
/// <summary>
/// Destroys its GameObject once m_lifeTime seconds of unpaused fixed-step time have passed; pausing
/// freezes the count rather than resetting it.
/// </summary>
public class AutoDestroy : MonoBehaviour
{
	public float m_lifeTime = 1.0f;
	public float m_curTime = 0.0f;
    public bool m_isPause;
    public List<GameObject> m_othersWantToDestroy = new List<GameObject>();
    public bool m_doNotStopWhenSkillBroken = false;
    public bool m_InUse = true;

    void FixedUpdate()
    {
        if (!m_isPause)
        {
            m_curTime += Time.fixedDeltaTime;
            if (m_curTime >= m_lifeTime)
            {
                forceDestroy();
                m_curTime = 0;
            }

        }
    }
	
	void Update()
	{

	}
	
    void OnDestroy()
    {
    }
	void forceDestroy()
	{
        Destroy(gameObject);
	}

    void pause()
    {
        m_isPause = true;
    }

    void resum()
    {
        m_isPause = false;
    }

    /// <summary>
    /// Destroys at once unless m_doNotStopWhenSkillBroken is set, in which case the lifetime still
    /// runs out as usual.
    /// </summary>
    void stop()
    {
        if (!m_doNotStopWhenSkillBroken)
        {
            forceDestroy();
        }
    }
}
