using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the scenes that the start builds and drives them with its commands, PlayerPrefs cleared.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Engine.Printed.Clear();
        Time.timeScale = 1;
        AudioListener.volume = 1;
    }

    protected static void Play(string scene, params string[] commands)
    {
        Scenes.Load(scene);
        Run(commands);
    }

    /// <summary>GamePlay at the given level, as the level selection loads it.</summary>
    protected static void Race(int level, params string[] commands)
    {
        PlayerPrefs.SetInt("Level", level);
        Play("GamePlay", commands);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Program.Command(command);
    }

    protected static GameObject Find(string name)
    {
        return Engine.Objects.First(o => o.name == name);
    }

    protected static bool Shown(string name)
    {
        return Find(name).activeInHierarchy;
    }

    protected static string Text(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    protected static Vector3 Position(string name)
    {
        return Find(name).transform.position;
    }
}
