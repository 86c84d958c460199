/*
 * Queues files by their path under StreamingAssets and loads them one by one in a coroutine. It
 * dispatches LocalLoadDataSuccess with each loaded info. Callers add entries with AddToLoader and
 * then run LoadingCoroutine, polling GetProgress and the completion flag. On Android each file is
 * fetched through WWW in a nested coroutine that is awaited; elsewhere it is read synchronously
 * with File.ReadAllBytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections;
using UnityEngine;
/// <summary>
/// 设备本地文件加载的模块，例如加载streamingAssets目录中的文件
/// </summary>
public class LocalFileLoaderModule : FileLoaderModule
{
    public enum LocalFileLoaderInfoType
    {
        StreamingAssets,

    }
    /// <summary>
    /// Kept as floats so GetProgress divides without integer truncation; for example, 1 of 4 gives
    /// 0.25.
    /// </summary>
    float m_totalNum;
    float m_loadedNum;
    private List<LocalFileLoaderInfo> m_infos = new List<LocalFileLoaderInfo>();
    public LocalFileLoaderModule()
    {
    }

    public List<LocalFileLoaderInfo> Infos
    {
        get
        {
            return m_infos;
        }
    }

    /// <summary>
    /// The local path is built at once by the info constructor, so an unsupported type throws here
    /// rather than during loading.
    /// </summary>
    public void AddToLoader(LocalFileLoaderInfoType localFileLoaderInfoType, string subPath)
    {
        LocalFileLoaderInfo info = new LocalFileLoaderInfo(localFileLoaderInfoType, subPath);
        Infos.Add(info);
    }

    protected override void OnInit()
    {
        throw new Exception("The method or operation is not implemented.");
    }
    /// <summary>
    /// 加载所有文件的核心函数
    /// </summary>
    public override IEnumerator LoadingCoroutine()
    {
        if (Infos.Count == 0)
        {
            LogUtil.Info("nothing to load");
            m_isLoadCompeted = true;
            yield return null;
        }
        //reset
        m_loadedNum = 0;
        // m_loadedNum is advanced once per info after its load finishes; with zero infos 0/0
        // gives NaN.
        m_totalNum = Infos.Count;
        for (int i = 0; i < Infos.Count; i++)
        {
            LocalFileLoaderInfo info = Infos[i];
            if(Application.platform == RuntimePlatform.Android)
            {
                // Android loads run as separate coroutines and are awaited before moving on.
                yield return StartCoroutine("LoadFileFromStreamingAssetsForAndroid", info);
            }
            else
            {
                LoadFileDllFromStreamingAssetsForOthers(info);
            }
            // Counted whether or not the file was found or loaded, so progress reaches 1 even when
            // loads fail. A failure shows only as a warning and a missing success event.
            m_loadedNum++;
            yield return null;
        }
        // Clearing lets a later run load only newly added entries; the counters keep their final
        // values until the next run resets them.
        Infos.Clear();
        m_isLoadCompeted = true;
    }

    private void LoadFileDllFromStreamingAssetsForOthers(LocalFileLoaderInfo info)
    {
        // A missing file logs a warning and raises no event.
        if (!File.Exists(info.LocalPath))
        {
            LogUtil.Warning("Didn't find file : " + info.LocalPath);
            return;
        }
        info.SetFileBytes(File.ReadAllBytes(info.LocalPath));
        NotifyLoadSuccess(info);
    }

    private IEnumerator LoadFileFromStreamingAssetsForAndroid(LocalFileLoaderInfo info)
    {
        // On Android the StreamingAssets folder sits inside the application package, so the file
        // is fetched through WWW; yielding the request waits until it finishes.
        WWW www = null;
            www = new WWW(info.LocalPath);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            LogUtil.Warning("Load file failed.  error info : " + www.error + "  " + info.LocalPath);
        }
        else
        {
                info.SetFileBytes(www.bytes);
            NotifyLoadSuccess(info);
        }
    }

    private void NotifyLoadSuccess(LocalFileLoaderInfo info)
    {
        LogUtil.Info("Load local file success. " + info.LocalPath);
        // The event payload is the info itself, so handlers read FileBytes and SubPath from it.
        GameUtil.DispatchEvent(NetMessageCommon.MessageType.LocalLoadDataSuccess, info);
    }
    /// <summary>
    /// 进度0-1之间
    /// </summary>
    public override float GetProgress()
    {
        // Loaded count over total, for example 2 of 5 gives 0.4.
        return m_loadedNum / m_totalNum;
    }

    public override string OnGetModuleName()
    {
        return FileLoaderModuleName.LocalFileLoaderModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
    }

    public class LocalFileLoaderInfo
    {
        string subPath;//相对于对方应用程序根目录的subPath
        string localPath;//文件在本设备的目录
        LocalFileLoaderInfoType localFileLoaderInfoType;
        byte[] fileBytes;
        /// <summary>
        /// 构造实例
        /// </summary>
        /// <param name="_subPath">相对于应用程序根目录的相对路径,  例如/IMG/chunyou/Picture_2.bytes   或者  IMG/chunyou/Picture_2.bytes</param>
        public LocalFileLoaderInfo(LocalFileLoaderInfoType _localFileLoaderInfoType, string _subPath)
        {
            this.localFileLoaderInfoType = _localFileLoaderInfoType;
            this.subPath = _subPath;
            if (localFileLoaderInfoType == LocalFileLoaderInfoType.StreamingAssets)
            {
                // Joins the paths with a single "/" and keeps the given sub path unchanged.
                this.localPath = Application.streamingAssetsPath + "/" + _subPath;
            }
            else
            {
                // The enum has only StreamingAssets, so this is reached only by a value cast from
                // an out-of-range number.
                throw new Exception("_localFileLoaderInfoType = " + _localFileLoaderInfoType + " _subPath = " + _subPath);
            }
        }

        public string SubPath
        {
            get
            {
                return subPath;
            }
        }

        public string LocalPath
        {
            get
            {
                return localPath;
            }
        }

        public LocalFileLoaderInfoType LocalFileLoaderInfoType
        {
            get
            {
                return localFileLoaderInfoType;
            }
        }

        public byte[] FileBytes
        {
            get
            {
                return fileBytes;
            }
        }

        /// <summary>
        /// Called before NotifyLoadSuccess, so handlers see the bytes; FileBytes stays null until a
        /// load succeeds.
        /// </summary>
        public void SetFileBytes(byte[] _fileBytes)
        {
            fileBytes = _fileBytes;
        }
    }
}
