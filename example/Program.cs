using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the engine's part: builds the scenes that the scripts load by name, runs frames of 1/60 s,
/// takes typed taps and tilt, and prints what the phone would show. One command a line:
///   Type.Method [int]   a tap on the button that calls that method of the active script
///   tilt X              the phone's tilt
///   wait S              S seconds of frames
/// </summary>
public static class Program
{
    public static void Main()
    {
        PlayerPrefs.Open("PlayerPrefs.txt");
        Debug.LogTo("Player.log");
        Scenes.Register();
        SceneManager.LoadScene("MainMenuScene");
        Run(1);
        Print();
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            if (words[0] == "wait" && words.Length > 1)
            {
                Run((int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60));
            }
            else if (words[0] == "tilt" && words.Length > 1)
            {
                Input.acceleration = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), 0, 0);
                Run(1);
            }
            else if (Tap(words))
            {
                Run(1);
            }
            else
            {
                Console.WriteLine("  no such button here");
                continue;
            }
            Print();
        }
    }

    /// <summary>
    /// Runs frames; a frame that loads a scene is followed by one more, so the new scene starts.
    /// </summary>
    public static void Run(int frames)
    {
        for (int i = 0; i < frames && !Application.quitting; i++)
        {
            while (Host.Frame(1f / 60))
            {
            }
        }
    }

    static bool Tap(string[] words)
    {
        string[] names = words[0].Split('.');
        MonoBehaviour script = Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(s => s.enabled && s.GetType().Name == names[0]);
        var method = names.Length == 2 && script != null ? script.GetType().GetMethod(names[1]) : null;
        if (method == null || method.GetParameters().Length != words.Length - 1)
        {
            return false;
        }
        method.Invoke(script, words.Skip(1).Select(w => (object)int.Parse(w)).ToArray());
        return true;
    }

    static void Print()
    {
        Console.WriteLine("[" + SceneManager.activeScene + "]");
        foreach (Text text in Object.FindObjectsOfType<Text>().Where(t => t.enabled))
        {
            Console.WriteLine("  " + text.name + ": " + text.text);
        }
        foreach (Image image in Object.FindObjectsOfType<Image>().Where(i => i.enabled))
        {
            Console.WriteLine("  [" + image.name + "]");
        }
        foreach (Renderer renderer in Object.FindObjectsOfType<Renderer>().Where(r => r.enabled))
        {
            Console.WriteLine("  " + renderer.name + " " + (Vector2)renderer.transform.position);
        }
    }
}
