// The host's part of the engine: runs frames from input lines and prints what the camera sees.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static partial class Game
{
    public static void Load()
    {
        Host.Load(Build);
    }

    /// <summary>
    /// One line a frame group: the keys pressed at its first frame and held through it, an optional
    /// "click NAME" and an optional count "xN" of frames; "show" prints the screen; "#" starts a comment.
    /// </summary>
    public static void Run(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null)
        {
            string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 1 && words[0] == "show")
            {
                Show();
                continue;
            }
            var keys = new List<KeyCode>();
            string click = null;
            int frames = words.Length > 0 ? 1 : 0;
            for (int i = 0; i < words.Length; i++)
            {
                if (words[i] == "click" && i + 1 < words.Length)
                {
                    click = words[++i];
                }
                else if (words[i].StartsWith('x') && int.TryParse(words[i].Substring(1), out int count))
                {
                    frames = count;
                }
                else if (Enum.TryParse(words[i], out KeyCode key) && Enum.IsDefined(key) && !char.IsDigit(words[i][0]))
                {
                    keys.Add(key);
                }
                else
                {
                    Console.WriteLine("unknown input: " + words[i]);
                }
            }
            for (int frame = 0; frame < frames; frame++)
            {
                Host.Frame(keys, frame == 0, frame == 0 ? click : null);
            }
        }
    }

    /// <summary>
    /// The camera's position, then each active object within 16 x 9 units of it that has a sprite,
    /// a visible text or animator parameters.
    /// </summary>
    public static void Show()
    {
        Vector3 camera = GameObject.Find("Camera").transform.position;
        Console.WriteLine("camera " + Format(camera));
        foreach (GameObject obj in Host.Objects.Where(o => o.activeInHierarchy))
        {
            Vector3 position = obj.transform.position;
            if (Math.Abs(position.x - camera.x) > 16 || Math.Abs(position.y - camera.y) > 9)
            {
                continue;
            }
            var parts = new List<string>();
            SpriteRenderer renderer = obj.GetComponent<SpriteRenderer>();
            if (renderer != null && renderer.sprite != null)
            {
                parts.Add("sprite " + renderer.sprite.name + " order " + renderer.sortingOrder);
            }
            Animator animator = obj.GetComponent<Animator>();
            if (animator != null && animator.Parameters.Count > 0)
            {
                parts.Add(string.Join(" ", animator.Parameters.Select(p => p.Key + "=" + Format(p.Value))));
            }
            Text label = obj.GetComponent<Text>();
            string text = label == null ? "" : VisibleText(label.text);
            if (text != "")
            {
                parts.Add("text \"" + text.Replace("\n", " ") + "\"");
            }
            if (parts.Count > 0)
            {
                Console.WriteLine("  " + obj.name + " " + Format(position) + ": " + string.Join(", ", parts));
            }
        }
    }

    /// <summary>
    /// Drops the spans whose colour has alpha 00 and the colour tags of the rest.
    /// </summary>
    public static string VisibleText(string richText)
    {
        string visible = Regex.Replace(richText, "<color=#[0-9a-fA-F]{6}00>.*?</color>", "", RegexOptions.Singleline);
        return Regex.Replace(visible, "</?color[^>]*>", "");
    }

    private static string Format(object value)
    {
        return value switch
        {
            Vector3 v => "(" + Format(v.x) + ", " + Format(v.y) + ")",
            float f => (MathF.Round(f, 2) + 0f).ToString("0.##", CultureInfo.InvariantCulture),
            _ => value.ToString()
        };
    }
}
