using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Helpers the views use to reach the objects of a created panel and to hook their buttons.
/// </summary>
public class ViewTools
{
    /// <summary>
    /// Every object of the tree by name, inactive ones too, the root included. Of objects sharing a
    /// name the first in depth-first order is kept.
    /// </summary>
    public static Dictionary<string, GameObject> collectAllGameObjects(GameObject root)
    {
        Dictionary<string, GameObject> result = new Dictionary<string, GameObject>();
        collect(root.transform, result);
        return result;
    }

    private static void collect(Transform transform, Dictionary<string, GameObject> result)
    {
        if (!result.ContainsKey(transform.gameObject.name))
        {
            result.Add(transform.gameObject.name, transform.gameObject);
        }
        foreach (Transform child in transform)
        {
            collect(child, result);
        }
    }

    /// <summary>
    /// Adds the action to the object's Button; with removeAllListeners the earlier ones go first.
    /// </summary>
    public static void subscribeButtonEvent(GameObject gameObject, UnityAction action, bool removeAllListeners = false)
    {
        Button button = gameObject.GetComponent<Button>();
        if (removeAllListeners)
        {
            button.onClick.RemoveAllListeners();
        }
        button.onClick.AddListener(action);
    }

    public static void subscribeLongPressedButtonLongPressedEvent(GameObject gameObject, UnityAction action)
    {
        gameObject.GetComponent<LongPressedButton>().onLongPressed.AddListener(action);
    }
}
