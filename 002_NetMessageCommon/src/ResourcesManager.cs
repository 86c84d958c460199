/*
 * Caches objects loaded through ResourcesExt in one static dictionary. Untyped and generic loads
 * use the plain path as key, while typed loads use path + "_typeof_" + the type's full name. Load
 * returns the cached object or calls Preload, which loads, caches any non-null result and logs.
 * The typed Load can also warm up a new resource: AnimationClips are added to an Animation on the
 * PreloadInstantiates object, and GameObjects get one inactive instance under it.
 * resetPreloadInstantiates must run before that warm-up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

internal class ResourcesManager
{
    /// <summary>
    /// A typed key looks like "UI/UIEffect/UIEffect_typeof_UnityEngine.GameObject". The same path
    /// can therefore be cached twice, once untyped and once typed.
    /// </summary>
    protected static Dictionary<string, UnityEngine.Object> m_preloadDict = new Dictionary<string, UnityEngine.Object>();   // 预加载的资源
    protected static string m_filterSuffix = "_typeof_";                                                                   // 路径与类型之间的分隔
    /// <summary>
    /// When on, every Preload, and so every Load that misses the cache, logs "Didn't preload". This
    /// shows resources fetched at run time that were not preloaded.
    /// </summary>
    protected static bool m_preloadCheck = false;                                                                          // 是否检查预加载
    protected static GameObject m_preloadInstantiates = null;                                                              // 预载实例化的父节点

    public static bool PreloadCheck
    {
        get { return m_preloadCheck; }
    }

    public static void TurnOnOffPreloadCheck(bool check)
    {
        m_preloadCheck = check;
    }

    public static void resetPreloadInstantiates()
    {
        if (m_preloadInstantiates != null)
        {
            // Destroying the old root also destroys the preloaded instances parented under it.
            UnityEngine.Object.Destroy(m_preloadInstantiates);
        }

        // Requires a GameObject named "GameLauncher" in the scene.
        GameObject gameLauncher = GameObject.Find("GameLauncher");
        m_preloadInstantiates = new GameObject("PreloadInstantiates");
        m_preloadInstantiates.transform.parent = gameLauncher.transform;
    }

    public static void UnloadAll()
    {
        // Clears the cache references before asking Unity to free unused assets. Instances under
        // PreloadInstantiates are not touched.
        m_preloadDict.Clear();
        ResourcesExt.UnloadUnusedAssets();
    }

    public static void Unload(List<string> pathList, List<Type> typeList)
    {
    }

    public static T Preload<T>(string path) where T : UnityEngine.Object
    {
        T resource = ResourcesExt.Load<T>(path);
        if (resource != null)
        {
            // Dictionary.Add throws if the key is already present. Load calls Preload only after a
            // cache miss, but calling Preload directly twice for one path throws.
            m_preloadDict.Add(path, resource);
            LogUtil.debug("Preload resource success. path = " + path);
        }
        else
        {
            LogUtil.Error("Preload resource failed. path = " + path);
        }

        if (PreloadCheck)
        {
            LogUtil.ErrorWithoutStack("Didn't preload resource. path = " + path);
        }

        return resource;
    }

    public static UnityEngine.Object Preload(string path, Type type)
    {
        UnityEngine.Object resource = ResourcesExt.Load(path, type);
        string key = path + m_filterSuffix + type.ToString();
        if (resource != null)
        {
            m_preloadDict.Add(key, resource);
            LogUtil.debug("Preload resource success. path = " + key);
        }
        else
        {
            LogUtil.Error("Preload resource failed. path = " + key);
        }

        if (PreloadCheck)
        {
            LogUtil.Warning("Didn't preload resource. path = " + key);
        }

        return resource;
    }

    public static UnityEngine.Object Load(string path)
    {
        UnityEngine.Object resource;
        if (m_preloadDict.TryGetValue(path, out resource))
        {
            LogUtil.debug("Load resource had preloaded. path = " + path);
            return resource;
        }

        // Untyped loads go through Preload<UnityEngine.Object>, so they are cached under the plain
        // path.
        return Preload<UnityEngine.Object>(path);
    }

    public static T Load<T>(string path) where T : UnityEngine.Object
    {
        UnityEngine.Object resource;
        if (m_preloadDict.TryGetValue(path, out resource))
        {
            LogUtil.debug("Load resource had preloaded. path = " + path);
            // The cached object is cast with as, so an object of another type under that path
            // gives null.
            return resource as T;
        }

        return Preload<T>(path);
    }

    public static LoadAsyncRequest LoadAsync(string resourcePath, Type type)
    {
        return ResourcesExt.LoadAsync(resourcePath, type);
    }

    /// <summary>
    /// 按类型加载资源，未加载过的会预加载并预先实例化
    /// </summary>
    public static UnityEngine.Object Load(string path, Type type, bool preload = true)
    {
        UnityEngine.Object cached;
        string key = path + m_filterSuffix + type.ToString();
        if (m_preloadDict.TryGetValue(key, out cached))
        {
            // A cache hit returns at once, so the warm-up below runs only on the first typed load
            // of a path.
            return cached;
        }

        UnityEngine.Object resource = Preload(path, type);
        if (preload)
        {
            try
            {
                // Any exception in the warm-up is caught and logged at 530, and the resource is
                // still returned. Examples are a null m_preloadInstantiates in the clip branch or
                // a null resource.
                if (type.Equals(typeof(AnimationClip)))
                {
                    Animation animation = m_preloadInstantiates.GetComponent<Animation>();
                    if (animation == null)
                    {
                        animation = m_preloadInstantiates.AddComponent<Animation>();
                    }
                    AnimationClip clip = (AnimationClip)resource;
                    animation.AddClip(clip, clip.name);
                }
                else if (type.Equals(typeof(GameObject)))
                {
                    if (m_preloadInstantiates != null)
                    {
                        // One inactive copy is instantiated under the root and then left there.
                        GameObject instance = UnityEngine.Object.Instantiate(resource) as GameObject;
                        instance.transform.SetParent(m_preloadInstantiates.transform);
                        instance.SetActive(false);
                    }
                    else if (PreloadCheck)
                    {
                        LogUtil.Warning("预载实例化未生效。如果在编辑器模式下出现此错误，可以忽略");
                    }
                }
            }
            catch (Exception)
            {
                LogUtil.Info("!!! didn't Instantiate path = " + path + "  type = " + type);
            }
        }

        return resource;
    }

    public static bool Unload(string path)
    {
        // Only removes the exact key given. Typed entries need the "_typeof_" key, and a missing
        // key logs an error and returns false.
        if (m_preloadDict.Remove(path))
        {
            LogUtil.debug("Unload resource success. path = " + path);
            return true;
        }

        LogUtil.Error("Unload resource fail. path = " + path);
        return false;
    }
}
