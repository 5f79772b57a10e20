/*
 * Shows Unity log messages on screen. While enabled, Log is subscribed to
 * Application.logMessageReceived and puts each message at the front of a static string shared by
 * all instances. OnGUI draws that string in a near-fullscreen text area.
 */
using UnityEngine;

namespace DebugStuff {
    public class ConsoleToGUI : MonoBehaviour {
        static string myLog = "";
        private string output;
        private string stack;

        void OnEnable() {
            Application.logMessageReceived += Log;
        }

        void OnDisable() {
            Application.logMessageReceived -= Log;
        }

        public void Log(string logString,
            string stackTrace,
            LogType type) {
            output = logString;
            stack = stackTrace;
            myLog = output + "\n" + myLog;
            // Past 5000 characters, the log is cut to its first 4000, which drops the oldest
            // entries.
            if (myLog.Length > 5000) {
                myLog = myLog.Substring(0, 4000);
            }
        }

        void OnGUI() {
            myLog = GUI.TextArea(new Rect(10, 10, Screen.width - 10, Screen.height - 10), myLog);
        }
    }
}
