/*
 * Unity component with a static string that can be overwritten through `setSta`, and a helper that
 * adds a `Button` to the scene object named "GameLauncher".
 */
using UnityEngine;
using UnityEngine.UI;
using GameLogic;


namespace GFrameWork
{
    public class Main : MonoBehaviour
    {
        public static string t = "**";

        public string getS(string a)
        {
            return a + ":)  old";
        }

        public static void setSta(string s)
        {
            t = s;
        }

        public static void addComponent()
        {
            // `GameObject.Find` returns null when no active object has this name, and the next
            // line then throws.
            GameObject m = GameObject.Find("GameLauncher");
            m.AddComponent<Button>();
        }

        public void startup()
        {
        }
    }
}
