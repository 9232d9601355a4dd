/*
 * Routes log calls to an in-game display: each message, prefixed with [Error] or [Warning] where
 * the level calls for it, joins a short rolling list that is rewritten into the Text on the object
 * named LogUI.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Debug : MonoBehaviour
{
    private static List<string> _logList = new List<string>();

    public static void LogError(string log)
    {
        LogOutput("[Error] " + log);
    }

    public static void Log(string log)
    {
        LogOutput(log);
    }

    public static void LogWarning(string log)
    {
        LogOutput("[Warning] " + log);
    }

    private static void LogOutput(string text)
    {
        // Testing Count > 10 before adding keeps at most 11 lines: at 11, the oldest is dropped
        // and the new one added.
        if (_logList.Count > 10)
        {
            _logList.RemoveAt(0);
        }

        _logList.Add(text);

        GameObject logUi = GameObject.Find("LogUI");
        if (logUi != null)
        {
            Text logText = logUi.GetComponent<Text>();
            if (logText != null)
            {
                logText.text = string.Empty;
                foreach (var log in _logList)
                {
                    logText.text += log + "\n";
                }
            }
        }
    }
}
