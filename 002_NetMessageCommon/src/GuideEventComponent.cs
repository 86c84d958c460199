using UnityEngine;

/// <summary>
/// Sent to the launcher's OnReceiveExtMessage by a scene object; GameApp posts it as the event
/// MessageType with itself as the data.
/// </summary>
public class GuideEventComponent : MonoBehaviour
{
    public int MessageType;
}
