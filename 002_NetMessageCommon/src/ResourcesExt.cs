/*
 * Loads Unity assets and AssetBundles from three sources in a set order. First come bundle files
 * under a configurable disk root, then bundles stored as TextAssets under Resources/AssetBundles
 * in the package, and last plain Resources. Scene bundles are cached by scene name and common
 * bundles by group in static dictionaries, so repeated loads return the cached bundle until the
 * matching unload removes it. loadAllCommonAssets walks ResourceConfig.m_allBuildUnits and copies
 * every asset of each group's common bundle into m_commonAssets. It then unloads that bundle and
 * keeps the assets. Call setAssetBundleResourcesPath before loading if the default root should not
 * be used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ResourcesExt
{
    public static UnityEngine.Object[] m_commonAssets;

    private static Dictionary<string, AssetBundle> m_allLoadedAssetBundles = new Dictionary<string, AssetBundle>();
    /// <summary>
    /// Paths are built as root + path + ".bytes" with no separator added, so the root must end with
    /// "/". For example, "UI/Panel" becomes "Resources/UI/Panel.bytes".
    /// </summary>
    private static string m_assetBundleResourcesPath = "Resources/";                                               // 磁盘上AssetBundle资源的根路径
    private static Dictionary<string, AssetBundle> m_sceneAssetBundles = new Dictionary<string, AssetBundle>();    // 已加载的场景AssetBundle
    private static Dictionary<string, AssetBundle> m_commonAssetBundles = new Dictionary<string, AssetBundle>();   // 已加载的公共AssetBundle
    private static GameObject ms_AsyncLoaderGameObject = null;                                                     // 异步加载器挂接的对象

    public static void setAssetBundleResourcesPath(string assetBundleResourcesPath)
    {
        m_assetBundleResourcesPath = assetBundleResourcesPath;
    }

    /// <summary>
    /// 从磁盘加载AssetBundle
    /// </summary>
    public static AssetBundle loadAsssetBundleFromDisk(string assetBundlePath)
    {
        // A missing file gives null. A read or LoadFromMemory exception is logged and also gives
        // null, so callers only need to test for null.
        if (!File.Exists(assetBundlePath))
        {
            return null;
        }

        try
        {
            byte[] bytes = File.ReadAllBytes(assetBundlePath);
            AssetBundle assetBundle = AssetBundle.LoadFromMemory(bytes);
            return assetBundle;
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }

        return null;
    }

    /// <summary>
    /// 从安装包内的Resources加载AssetBundle
    /// </summary>
    public static AssetBundle loadAsssetBundleFromPackage(string resourcePath)
    {
        try
        {
            // Package bundles are TextAssets stored under Resources/AssetBundles. The TextAsset is
            // unloaded once the bundle has been built from its bytes.
            TextAsset textAsset = Resources.Load<TextAsset>("AssetBundles/" + resourcePath);
            if (textAsset != null)
            {
                AssetBundle assetBundle = AssetBundle.LoadFromMemory(textAsset.bytes);
                Resources.UnloadAsset(textAsset);
                return assetBundle;
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }

        return null;
    }

    public static T Load<T>(string resourcePath) where T : UnityEngine.Object
    {
        return Load(resourcePath, typeof(T)) as T;
    }

    public static string resourcePathToResourceName(string resourcePath)
    {
        if (!resourcePath.Contains("/"))
        {
            return resourcePath;
        }

        // Keeps the text after the last '/': "UI/UIEffect/UIEffect" gives "UIEffect". A path
        // without '/' is returned unchanged.
        return resourcePath.Substring(resourcePath.LastIndexOf('/') + 1);
    }

    public static string resourcePathToDiskAssetBundlePath(string resourcePath)
    {
        return m_assetBundleResourcesPath + resourcePath + ".bytes";
    }

    public static string resourcePathToPackageAssetBundlePath(string resourcePath)
    {
        return "AssetBundles/" + resourcePath;
    }

    /// <summary>
    /// 加载资源（路径格式：path 或 path:资源名）
    /// 优先磁盘AssetBundle，其次安装包内AssetBundle，最后Resources
    /// </summary>
    public static UnityEngine.Object Load(string resourcePath, Type type)
    {
        // "Effects/Fire:Spark" becomes path "Effects/Fire" with asset name "Spark". Parts after a
        // second ':' are ignored. Without ':', the asset name is the last path segment.
        string[] parts = resourcePath.Split(new char[] { ':' });
        string resourceName = string.Empty;
        bool hasSubName = false;
        if (parts.Length >= 2)
        {
            hasSubName = true;
            resourcePath = parts[0];
            resourceName = parts[1];
        }
        else
        {
            resourceName = resourcePathToResourceName(resourcePath);
        }

        string diskPath = resourcePathToDiskAssetBundlePath(resourcePath);
        // The package bundle is only tried when no disk file exists. If a disk file exists but
        // fails to load, the code goes straight to Resources and skips the package.
        if (File.Exists(diskPath))
        {
            AssetBundle diskBundle = loadAsssetBundleFromDisk(diskPath);
            if (diskBundle != null)
            {
                UnityEngine.Object asset = diskBundle.LoadAsset(resourceName, type);
                // Unload(false) frees the bundle but keeps the loaded asset. A null from LoadAsset
                // is returned as it is, with no Resources fallback.
                diskBundle.Unload(false);
                return asset;
            }
        }
        else
        {
            AssetBundle packageBundle = loadAsssetBundleFromPackage(resourcePath);
            if (packageBundle != null)
            {
                UnityEngine.Object asset = packageBundle.LoadAsset(resourceName, type);
                packageBundle.Unload(false);
                return asset;
            }
        }

        // For "path:name", every object at the Resources path is scanned by name, such as
        // sub-assets in one file. With no match, Resources.Load of the bare path is returned.
        if (hasSubName)
        {
            UnityEngine.Object[] allAssets = Resources.LoadAll(resourcePath, type);
            foreach (UnityEngine.Object asset in allAssets)
            {
                if (asset.name == resourceName)
                {
                    return asset;
                }
            }
        }

        return Resources.Load(resourcePath, type);
    }

    public static void UnloadUnusedAssets()
    {
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// 异步加载资源
    /// </summary>
    public static LoadAsyncRequest LoadAsync(string resourcePath, Type type)
    {
        // A GameObject named "GameLauncher" must exist on the first call, because the AsyncLoader
        // object is created once and parented to it. Each call then adds one more
        // ResourceAsyncLoader component and returns its request.
        if (ms_AsyncLoaderGameObject == null)
        {
            GameObject launcher = GameObject.Find("GameLauncher");
            ms_AsyncLoaderGameObject = new GameObject("AsyncLoader");
            ms_AsyncLoaderGameObject.transform.parent = launcher.transform;
        }

        ResourceAsyncLoader loader = ms_AsyncLoaderGameObject.AddComponent<ResourceAsyncLoader>();
        loader.doLoad(resourcePath, type);
        return loader.m_result;
    }

    public static void loadAllCommonAssetbundles()
    {
        foreach (KeyValuePair<string, BuildUnitInfo> pair in ResourceConfig.m_allBuildUnits)
        {
            // Only loads and caches each group's common bundle. The bundles stay loaded until
            // unloadAllCommonAssetbundles or unloadCommonAssetBundle is called.
            loadCommonAssetBundle(pair.Key);
        }
    }

    public static void unloadAllCommonAssets()
    {
        // Only drops the array. The objects become unreferenced and can be freed by a later
        // UnloadUnusedAssets.
        m_commonAssets = null;
    }

    public static void loadAllCommonAssets()
    {
        List<UnityEngine.Object> loadedAssets = new List<UnityEngine.Object>();
        foreach (KeyValuePair<string, BuildUnitInfo> pair in ResourceConfig.m_allBuildUnits)
        {
            // A group already cached by loadAllCommonAssetbundles is reused here and then
            // unloaded. Groups whose bundle is not found are skipped. If no group loads,
            // m_commonAssets keeps its previous value.
            AssetBundle assetBundle = loadCommonAssetBundle(pair.Key);
            if (assetBundle != null)
            {
                // Assets of every loaded group are collected so that all of them stay
                // referenced.
                loadedAssets.AddRange(assetBundle.LoadAllAssets());
                // The array is rebuilt after each group, so after the loop it holds the assets of
                // every group that loaded.
                m_commonAssets = loadedAssets.ToArray();
                // The bundle is unloaded with false, so the assets held in m_commonAssets stay
                // alive.
                unloadCommonAssetBundle(pair.Key);
            }
        }
    }

    public static void unloadAllCommonAssetbundles(bool unloadAllLoadedObjects = true)
    {
        foreach (KeyValuePair<string, AssetBundle> pair in m_commonAssetBundles)
        {
            // With the default true, objects already loaded from these bundles are destroyed as
            // well. The cache is emptied afterwards.
            pair.Value.Unload(unloadAllLoadedObjects);
        }

        m_commonAssetBundles.Clear();
    }

    public static void loadSceneAssetBundle(string sceneName)
    {
        // An already loaded scene returns early. A failed load adds no entry, so a later call
        // tries again.
        if (m_sceneAssetBundles.ContainsKey(sceneName))
        {
            return;
        }

        // For scene "Battle" this is "Resources/Scenes/Battle.bytes" under the default root, with
        // package fallback "Scenes/Battle".
        string diskPath = m_assetBundleResourcesPath + "Scenes/" + sceneName + ".bytes";
        if (File.Exists(diskPath))
        {
            AssetBundle diskBundle = loadAsssetBundleFromDisk(diskPath);
            if (diskBundle != null)
            {
                m_sceneAssetBundles.Add(sceneName, diskBundle);
            }
        }
        else
        {
            AssetBundle packageBundle = loadAsssetBundleFromPackage("Scenes/" + sceneName);
            if (packageBundle != null)
            {
                m_sceneAssetBundles.Add(sceneName, packageBundle);
            }
        }
    }

    public static void unloadSceneAssetBundle(string sceneName)
    {
        if (m_sceneAssetBundles.ContainsKey(sceneName))
        {
            AssetBundle assetBundle = m_sceneAssetBundles[sceneName];
            // Unload(false) frees the bundle but leaves objects already loaded from it in memory.
            assetBundle.Unload(false);
            m_sceneAssetBundles.Remove(sceneName);
        }
    }

    public static string getGroupNameByResourcePath(string resourcePath)
    {
        // Returns the text before the first '/': "Hero/Idle" gives "Hero". A path without '/'
        // makes IndexOf return -1, and Substring then throws.
        string group = resourcePath.Substring(0, resourcePath.IndexOf("/"));
        return group;
    }

    /// <summary>
    /// 加载分组的公共AssetBundle（先磁盘，后安装包）
    /// </summary>
    public static AssetBundle loadCommonAssetBundle(string group)
    {
        if (m_commonAssetBundles.ContainsKey(group))
        {
            return m_commonAssetBundles[group];
        }

        // For group "Hero" the disk file is "<root>Common/Hero_Common.bytes". Unlike Load, the
        // package is tried whenever the disk load returns null, whether the file is missing or
        // broken.
        AssetBundle diskBundle = loadAsssetBundleFromDisk(m_assetBundleResourcesPath + "Common/" + group + "_Common.bytes");
        if (diskBundle != null)
        {
            m_commonAssetBundles.Add(group, diskBundle);
            return diskBundle;
        }

        AssetBundle packageBundle = loadAsssetBundleFromPackage("Common/" + group + "_Common");
        if (packageBundle != null)
        {
            m_commonAssetBundles.Add(group, packageBundle);
            return packageBundle;
        }

        // When both sources fail, nothing is cached and null is returned.
        return null;
    }

    public static void unloadCommonAssetBundle(string group)
    {
        if (m_commonAssetBundles.ContainsKey(group))
        {
            AssetBundle assetBundle = m_commonAssetBundles[group];
            // Unload(false) keeps assets already taken from the bundle, as loadAllCommonAssets
            // relies on.
            assetBundle.Unload(false);
            m_commonAssetBundles.Remove(group);
        }
    }
}
