using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HttpFileLoaderModule : FileLoaderModule
{
    public  enum   HttpFileLoaderInfoType
    {
        VersionListConfig , 
        GameConfig,
        ServerConfigList ,
    }
    
	public class HttpFileLoaderInfo : FileLoaderInfo
	{
		private string                  httpLoadPath;
		private string                  localSavePath;
		private HttpFileLoaderInfoType  httpFileLoaderInfoType;
		private int                     m_retryCount ;
		public HttpFileLoaderInfo(HttpFileLoaderInfoType _httpFileLoaderInfoType,string lp,string sp,int retryCount = 10)
		{
			httpFileLoaderInfoType = _httpFileLoaderInfoType;
			httpLoadPath = lp;
			localSavePath = sp;
			m_retryCount  = retryCount;
		}

		public string HttpLoadPath
		{
			get{return httpLoadPath;}
		}

		public string LocalSavePath
		{
			get{return localSavePath;}
		}

		public HttpFileLoaderInfoType HttpFileLoaderInfoType
		{
			get{return httpFileLoaderInfoType;}
		}

		public int RetryCount
		{
			get{ return m_retryCount;}
		}

		/// <summary>
		/// Each call uses up one attempt; the default of 10 gives at most 10 downloads.
		/// </summary>
		public bool Retry()
		{
			if( RetryCount > 0)
			{
				m_retryCount--;

				return true;
			}

			return false;
		}
	}
	WWW             m_www;

	float           m_totalNum;

	float           m_loadedNum;


	List<HttpFileLoaderInfo> m_infos = new List<HttpFileLoaderInfo>();

	public  List<HttpFileLoaderInfo> Infos
	{
		get {return m_infos;}
	}

	public void AddDownload(HttpFileLoaderInfoType httpFileLoaderInfoType, string lp, string sp)
	{
		HttpFileLoaderInfo info = new HttpFileLoaderInfo (httpFileLoaderInfoType, lp, sp,retryCount:10);

		Infos.Add (info);
	}


	/// <summary>
	/// One download runs at a time: a new Wait entry starts only if none is Loading or Finish.
	/// </summary>
	void Update()
	{
		if( Infos.Count == 0)
		{
			return;
		}

		var loadingInfo = Infos.Find ((p) => {
			return p.status == FileLoaderStatus.Loading ||  
				   p.status == FileLoaderStatus.Finish;
		});

		if( loadingInfo == null)
		{
			loadingInfo = Infos.Find ((p) => {
				return p.status == FileLoaderStatus.Wait;
			});

			if( loadingInfo != null)
			{
				loadingInfo.status = FileLoaderStatus.Loading;

				// StartLoad is expected to run LoadingCoroutine, which finds the entry marked
				// Loading just above.
				StartLoad();
			}
		}

		var finishInfoList = Infos.FindAll((p) => {
			return p.status == FileLoaderStatus.Finish;
		});

		foreach( var info in finishInfoList)
		{
			// The event carries loadingInfo, not info; it can be a different entry or null.
			if( info.sucess)
			{
				GameUtil.DispatchEvent(32809,loadingInfo);
			}
		}
		
		// Finished entries are removed here, whether they succeeded or failed, so the next Wait
		// entry can start on a later frame.
		if( finishInfoList.Count > 0 )
		{
			Infos.RemoveAll((p) => {
				return p.status == FileLoaderStatus.Finish;
			});
		}
	}




	protected override void OnInit()
	{
	}

	public override IEnumerator LoadingCoroutine()
	{
        var info = Infos.Find((p) =>
        {
            return p.status == FileLoaderStatus.Loading;
        });

        if (info == null)
        {
            yield break;
        }

        {
            bool result = false;

            // The loop ends on the first success or when the retries run out; if RetryCount starts
            // at 0 nothing is fetched and a failure is reported.
            while (info.Retry())
            {
                m_www = new WWW(info.HttpLoadPath);

                while (!m_www.isDone)
                {
                    yield return null;
                }

                yield return m_www;

                if (m_www.error != null)
                {
                    result = false;
                    LogUtil.Error("http loading error : url = " + m_www.url + " retryCount = " + info.RetryCount + "  error = " + m_www.error);
                }
                else
                {
                    result = true;

                    LogUtil.Info("http loading success : url=" + m_www.url);

                    byte[] b = m_www.bytes;

                    // An empty or null save path means the bytes are downloaded but not written.
                    if ( info.LocalSavePath != null && info.LocalSavePath.Length > 0 )
                    {

                        FileUtil.saveFile(info.LocalSavePath, b);
                    }

                    break;
                }
            }

            // Finish is set once the retries are over, so Update removes the entry only then.
            info.status = FileLoaderStatus.Finish;

            info.sucess = result;

            if (!result)
            {
                //加载失败 发出消息
                GameUtil.DispatchEvent(32818, info);
            }
        }
		
	}

	public override float GetProgress()
	{
		// Neither field is set here, so with both zero this gives NaN.
		return m_loadedNum / m_totalNum;
	}

	public override string OnGetModuleName()
	{
		return FileLoaderModuleName.HttpFileLoaderModule;
	}

	public override void OnSubscribeEvents( EventSystem eventSystem)
	{
	
	}

	public override void OnHandleEvent( EventObject eventObject)
	{
	
	}
}
