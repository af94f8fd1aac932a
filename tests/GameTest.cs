using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new start of the game would: an empty scene, no saved values, and the
/// scripts' static fields as they are first set.
/// </summary>
public abstract class GameTest
{
    static readonly (FieldInfo, object)[] firstValues = typeof(GameManager).Assembly.GetTypes()
        .Where(t => t.IsSubclassOf(typeof(MonoBehaviour)))
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Select(f => (f, f.GetValue(null))).ToArray();

    protected GameTest()
    {
        Host.Clear();
        PlayerPrefs.Open(null);
        Input.acceleration = Vector3.zero;
        Application.quitting = false;
        Advertisement.result = ShowResult.Finished;
        UnityEngine.Random.InitState(7);
        foreach ((FieldInfo field, object value) in firstValues)
        {
            field.SetValue(null, value);
        }
        Scenes.Register();
    }

    protected static void Load(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
        Program.Run(1);
    }

    protected static void Seconds(float seconds)
    {
        Program.Run((int)Math.Round(seconds * 60));
    }

    /// <summary>
    /// Runs frames until done holds, for at most seconds; tells whether it holds.
    /// </summary>
    protected static bool RunUntil(Func<bool> done, float seconds)
    {
        for (int frame = 0; frame < seconds * 60 && !done(); frame++)
        {
            Program.Run(1);
        }
        return done();
    }

    protected static T Find<T>()
    {
        return Object.FindObjectOfType<T>();
    }

    protected static string TextOf(string name)
    {
        return Object.FindObjectsOfType<Text>().Single(t => t.name == name).text;
    }

    protected static bool Shown(string name)
    {
        return Object.FindObjectsOfType<Image>().Any(i => i.name == name);
    }
}
