/*
 * Base for Unity components that act as named views. OpenThisViewModule and CloseThisViewModule
 * pass the module's name to the ViewModuleManager singleton. Create, Open, Close and Refresh wrap
 * the abstract hooks that subclasses implement.
 */
using UnityEngine;

public abstract class ViewModule : MonoBehaviour, Module, EventObserver
    {

        protected ViewModule()
        {
        }
        public void Refresh()
        {
            // OnRefresh runs only when the manager reports this view as open and refreshes are not
            // stopped for all views; otherwise the call does nothing.
            if(Singleton<ViewModuleManager>.getSingleton().isOpened(OnGetModuleName()) && !Singleton<ViewModuleManager>.getSingleton().IsAllRefreshStop)
            {
                OnRefresh();
            }
            
        }
        public GameObject Create()
        {
            return OnCreate();
        }
        public void Open()
        {
            OnOpen();
        }
        public void Close()
        {
            OnClose();
        }
        public void OpenThisViewModule()
        {
            
            Singleton<ViewModuleManager>.getSingleton().openView(OnGetModuleName());
        }
        public void CloseThisViewModule()
        {
            
            Singleton<ViewModuleManager>.getSingleton().closeView(OnGetModuleName());
        }
        public abstract void OnRefresh();
        public abstract void ClearAll();
        public abstract GameObject OnCreate();
        public abstract void OnOpen();
        public abstract void OnClose();
        /// <summary>
        /// An optional hook with an empty default, unlike the abstract ones.
        /// </summary>
        public virtual void OnClosed()
        {
        }


        public abstract string OnGetModuleName();

        public abstract void OnSubscribeEvents(EventSystem eventSystem);

        public abstract void OnHandleEvent(EventObject eventObject);

}
