using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Starts the game at the scene named on the command line (MainMenu when none is) and plays it
/// from commands on standard input, one a line: wait S, click OBJECT METHOD, key NAME,
/// touch OBJECT OTHER, move OBJECT X Y Z, show.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Load(args.Length > 0 ? string.Join(" ", args) : "MainMenu");
        string line;
        while ((line = Console.ReadLine()) != null)
            Command(line);
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    return;
                case "wait":
                    Engine.Wait(Number(words[1]));
                    return;
                case "click":
                    Click(Named(words, 1, words.Length - 1), words[^1]);
                    return;
                case "key":
                    Engine.Hold(Enum.Parse<KeyCode>(words[1]));
                    return;
                case "touch":
                    Engine.Contact(Named(words, 1, 2), Named(words, 2, 3));
                    return;
                case "move":
                    Named(words, 1, words.Length - 3).transform.position = new Vector3(Number(words[^3]), Number(words[^2]), Number(words[^1]));
                    return;
                case "show":
                    Engine.Show();
                    return;
            }
            Engine.Print("unknown command: " + line);
        }
        catch (Exception e)
        {
            Engine.Print("cannot " + line + ": " + (e.InnerException ?? e).Message);
        }
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>The active object named by words from..to-1, joined with spaces.</summary>
    static GameObject Named(string[] words, int from, int to)
    {
        string name = string.Join(" ", words[from..to]);
        return Engine.Find(name) ?? throw new ArgumentException("no active object " + name);
    }

    /// <summary>Calls the public METHOD of the object's script that has it, as a button does.</summary>
    static void Click(GameObject target, string method)
    {
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
        {
            MethodInfo found = script.GetType().GetMethod(method, Type.EmptyTypes);
            if (found != null)
            {
                found.Invoke(script, null);
                return;
            }
        }
        throw new ArgumentException("no " + method + " on " + target.name);
    }
}
