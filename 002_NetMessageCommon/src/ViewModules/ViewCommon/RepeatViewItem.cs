/*
 * Base class for items repeated in lists. `Create` instantiates a prefab under a parent and hands
 * the copy to `CreateWithInstantiated`. That method stores the root, index, click handler and
 * data, maps the children by name, subscribes the root's click, then runs the subclass's
 * `OnCreate` and a `Refresh`. `SetData` replaces the data, calls `OnSetData` and refreshes again.
 */
using System;
using System.Collections.Generic;
using GameLogic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ViewModules.ViewCommon
{
    public abstract class RepeatViewItem
    {
        public delegate void OnClick(int index, object data);
        public OnClick m_click;
        protected GameObject m_rootGameObject = null;
        protected int       m_index = 0;
        private object      m_data;
        
        public GameObject RootGameObject
        {
            get {return m_rootGameObject;}
        }

        public int Index 
        { 
            get { return m_index; } 
            set{ m_index = value;}
        }

        public object Data
        {
            get {return m_data;}
        }

        protected abstract void OnCreate(Dictionary<string, GameObject> allGameObjects);

        /// <summary>
        /// Passing false to `SetParent` keeps the prefab's local layout instead of its world
        /// position.
        /// </summary>
        public virtual void Create(GameObject parentGameObject, UnityEngine.Object objPrefab, 
                                            int index, OnClick clickedHandler, object data)
        {
            GameObject goCopy = (GameObject)UnityEngine.Object.Instantiate(objPrefab);
            goCopy.transform.SetParent(parentGameObject.transform, false);
            CreateWithInstantiated(parentGameObject,goCopy,index,clickedHandler,data);
        }
        /// <summary>
        /// `OnCreate` runs before `Refresh` because subclasses' `OnRefresh` uses the objects that
        /// `OnCreate` looks up. The data passed here does not trigger `OnSetData`; only `SetData`
        /// does.
        /// </summary>
        public void CreateWithInstantiated(GameObject parentGameObject, GameObject objInstantiated, 
            int index, OnClick clickedHandler, object data)
        {
            m_rootGameObject = objInstantiated;
            Dictionary<string, GameObject> allGameObjects = 
                    ViewTools.collectAllGameObjects(m_rootGameObject);
            m_click = clickedHandler;
            m_index = index;
            m_data  = data;
            //确保设置一次按钮事件
            ViewTools.subscribeButtonEvent(m_rootGameObject, onClicked);

            OnCreate(allGameObjects);

            Refresh();
        }

        protected abstract void OnRefresh();

        /// <summary>
        /// Passes the stored index and data, and does nothing when no handler was given.
        /// </summary>
        public virtual void onClicked()
        {
            if (m_click != null)
            {
                m_click.Invoke(m_index, m_data);
            }
        }

        /// <summary>
        /// Unity's `Destroy` takes effect at the end of the frame. The reference is cleared at
        /// once.
        /// </summary>
        public virtual void Destory()
        {
            UnityEngine.Object.Destroy(m_rootGameObject);
            m_rootGameObject = null;
        }

        public void Refresh()
        {
            OnRefresh();
        }

        /// <summary>
        /// Stores the data before `OnSetData` and `Refresh` run, so both see the new `Data`.
        /// </summary>
        public void SetData(object data)
        {
            m_data = data;
            OnSetData(data);
            Refresh();
        }

        protected abstract void OnSetData(object data);
    };

    /// <summary>
    /// Plain text button item. Its prefab must contain a child named "Text".
    /// </summary>
    class RepeatViewItemButton : RepeatViewItem
    {
        string      m_buttonName;
        Text m_textButton;

        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            GameObject goText = allGameObjects["Text"];

            m_textButton = goText.GetComponent<Text>();
        }

        public void SetName(string name)
        {
            m_textButton.text = name;
        }

        protected override void OnRefresh()
        {
            
        }


        protected override void OnSetData(object data)
        {
            
        }
    }
}
