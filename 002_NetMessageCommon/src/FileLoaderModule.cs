/*
 * Base for Unity components that load files in a coroutine and report progress and completion.
 * Init forwards to OnInit. StartLoad clears the completion flag and then starts the subclass's
 * LoadingCoroutine, so IsCompleted reads false until a subclass sets m_isLoadCompeted.
 */
using System.Collections;
using UnityEngine;

public class FileLoaderInfo
    {
        public FileLoaderStatus status;
        public bool sucess;
}
public abstract class FileLoaderModule : MonoBehaviour, Module, EventObserver
    {
        protected bool m_isLoadCompeted;

        protected FileLoaderModule()
        {
        }

        public void Init()
        {
            OnInit();
        }

        protected abstract void OnInit();

        public void StartLoad()
        {
            m_isLoadCompeted = false;
            StartCoroutine(LoadingCoroutine());
        }

        public virtual float GetProgress()
        {
            // Subclasses that do not override this report 0 for the whole load.
            return 0.0f;
        }

        public virtual bool IsCompleted()
        {
            return m_isLoadCompeted;
        }

        public abstract string OnGetModuleName();

        public abstract void OnSubscribeEvents(EventSystem eventSystem);

        public abstract void OnHandleEvent(EventObject eventObject);

        public abstract IEnumerator LoadingCoroutine();
}
