/*
 * Creates one GameObject named after T on first request, adds a T component to it and keeps it
 * across scene loads. Later calls return that same component.
 */
using UnityEngine;

public class MonoSingleton<T> where T: MonoBehaviour
{
    // 事件唯一实例
    private static T ms_singleton;

    public static T getSingleton()
    {
        if(ms_singleton == null)
        {
            GameObject aGameObject = new GameObject(string.Format("MonoSingleton_{0}", typeof(T)));
            GameObject.DontDestroyOnLoad(aGameObject);
            ms_singleton = aGameObject.AddComponent<T>();
        }

        return ms_singleton;
    }
}
