/*
 * Accumulates logged text in one static string and draws it over the whole screen from OnGUI.
 * Write creates the single drawing component on first use; both methods act only while
 * Advertisements.Instance.enableLogging is true.
 */
using UnityEngine;

namespace PririNo
{
    public class ScreenWriter : MonoBehaviour
    {
        public static void Write(object _text)
        {
            if (Advertisements.Instance.enableLogging)
            {
                // Created once and cached, since OnGUI only runs on a live component.
                if (debug == null)
                {
                    GameObject debugHolder = new GameObject
                    {
                        name = "DebugMessagesHolder"
                    };
                    debug = debugHolder.AddComponent<ScreenWriter>();
                    debugInfo += "\nDebugMessages instance created on DebugMessagesHolder";
                }
                debugInfo += "\n" + _text;
            }
        }

        private static string debugInfo;
        private static ScreenWriter debug;

        private void OnGUI()
        {
            if (Advertisements.Instance.enableLogging && debugInfo != null)
            {
                GUI.Label(new Rect(0, 0, Screen.width, Screen.height), debugInfo);

                if (GUI.Button(new Rect(Screen.width - 100, Screen.height - 100, 100, 100), "Clear"))
                {
                    // Null hides the label until the next Write.
                    debugInfo = null;
                }
            }
        }
    }
}
