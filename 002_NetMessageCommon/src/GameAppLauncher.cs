/*
 * Drives the GameApp singleton every frame with Time.deltaTime and forwards external
 * GuideEventComponent messages to it by type.
 */
using UnityEngine;

public class GameAppLauncher : MonoBehaviour {

	void Update () 
    {
        Singleton<GameApp>.getSingleton().update(Time.deltaTime);
    }

    public void OnReceiveExtMessage(System.Object data)
    {
        GuideEventComponent evt = data as GuideEventComponent;
        Singleton<GameApp>.getSingleton().PostComponentEventMessage(evt.MessageType, evt);
    }
}
