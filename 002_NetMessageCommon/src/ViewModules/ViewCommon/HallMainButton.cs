/*
 * A hall main button item with no behavior: creation, refresh and data setting are all empty, so
 * it shows only what its prefab already holds.
 */
using System.Collections.Generic;
using ViewModules.ViewCommon;
using UnityEngine.UI;
using NetMessageCommon;
using UnityEngine;

namespace ViewModules.ViewCommon
{
    class HallMainButton : RepeatViewItem
    {
        private GameObject m_back_img;
        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            
        }

        protected override void OnRefresh()
        {
           
        }

        protected override void OnSetData(object data)
        {
           
        }
    }
}
