/*
 * Stores Build as the scene that SceneManager.LoadScene reloads at the end of a frame, then builds
 * the scene and runs one frame so that Start runs. The command loop follows: "screen" fills _lines
 * with the visible Canvas lines, and "tap N" reads from that list. A tap therefore uses the
 * numbering from the last screen printed, even after the scene has changed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: builds the scene, runs the first frame, then reads commands from standard
/// input: screen, tap N, frames N.
/// </summary>
public static class Program
{
    // The button of each line of the last screen, or null where the line has none.
    static List<Button> _lines = new List<Button>();

    public static void Main()
    {
        EngineLoop.scene = ExampleScene.Build;
        ExampleScene.Build();
        EngineLoop.RunFrame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Blank lines and extra spaces are ignored, so "tap  3" counts as "tap 3".
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int n = 0;
            if (words.Length == 0)
                continue;
            try
            {
                if (words[0] == "screen" && words.Length == 1)
                {
                    Screen();
                }
                else if (words[0] == "tap" && words.Length == 2 && int.TryParse(words[1], out n))
                {
                    // N counts from 1, so "tap 3" uses _lines[2]. A line that is text only holds
                    // null and is refused.
                    if (n < 1 || n > _lines.Count || _lines[n - 1] == null)
                    {
                        Console.WriteLine("no button on line " + n + " of the last screen");
                        continue;
                    }
                    _lines[n - 1].onClick.Invoke();
                    // A frame runs after each tap, so Start, Update, deferred destroys and a
                    // pending scene load happen before the next command.
                    EngineLoop.RunFrame();
                }
                else if (words[0] == "frames" && words.Length == 2 && int.TryParse(words[1], out n) && n >= 0)
                {
                    EngineLoop.RunFrames(n);
                }
                else
                {
                    Console.WriteLine("unknown command: " + line + " (screen, tap N, frames N)");
                }
            }
            catch (Exception e)
            {
                // Any error is printed and the loop goes on reading commands.
                Console.WriteLine("error: " + e);
            }
        }
    }

    static void Screen()
    {
        // Numbering starts again at 1 on every screen.
        _lines.Clear();
        PrintTree(GameObject.Find("Canvas").transform);
        Console.WriteLine(string.Format("coins {0}, crowns {1}, stamina {2}, revive money {3}, skin {4}, state {5}",
            Base.currentCoin, Base.currentCrown, Base.currentSpirit, Base.currentReverseMoney, Base.currentSkin, mc.stat));
    }

    static void PrintTree(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            GameObject child = parent.GetChild(i).gameObject;
            // An inactive child is skipped together with its whole subtree, because the recursion
            // below is never reached for it.
            if (!child.activeSelf)
                continue;
            Text text = child.GetComponent<Text>();
            Button button = child.GetComponent<Button>();
            if (text != null || button != null)
            {
                // After the Add, _lines.Count is this line's number.
                _lines.Add(button);
                // Line breaks become " | " and a trailing one is dropped, so "a\nb\n" prints as "a
                // | b".
                string shown = text != null ? text.text.TrimEnd('\n').Replace("\n", " | ") : string.Empty;
                Console.WriteLine(_lines.Count + ". " + child.name + ": " + shown + (button != null ? " [tap]" : string.Empty));
            }
            PrintTree(child.transform);
        }
    }
}
