using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The result of ResourcesExt.LoadAsync: asset is set and isDone turns true once loaded.
/// </summary>
public class LoadAsyncRequest
{
    public bool isDone;
    public UnityEngine.Object asset;
}

/// <summary>
/// Loads one resource on the next frame through ResourcesExt.Load, fills m_result and removes
/// itself.
/// </summary>
public class ResourceAsyncLoader : MonoBehaviour
{
    public LoadAsyncRequest m_result = new LoadAsyncRequest();

    public void doLoad(string resourcePath, Type type)
    {
        StartCoroutine(loading(resourcePath, type));
    }

    private IEnumerator loading(string resourcePath, Type type)
    {
        yield return null;
        m_result.asset = ResourcesExt.Load(resourcePath, type);
        m_result.isDone = true;
        Destroy(this);
    }
}
