// The start: `dotnet run --project example -- LEVEL [buttons|tilt|wheel]` plays the host's part. It
// builds the GamePlay scene, runs its frames, and reads commands from standard input, one a line:
//   HANDLER [int]     calls that public method of GamePlayScript, as a button would
//   wait SECONDS      runs the frames for that long
//   set FIELD VALUE   sets a public field of GamePlayScript, or the mechanic's m_ForwardAmount
// After each command it prints what changed in the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.ThirdPerson;

public static class Program
{
    public static void Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        GameConstants.levelNo = args.Length > 0 ? int.Parse(args[0]) : 1;
        if (args.Length > 1)
            PlayerPrefs.SetString("steeringmode", args[1]);
        var game = Load();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            var before = Snapshot();
            Command(game, line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            PrintChanges(before);
            if (SceneManager.requestedScene == "GamePlay")
                game = Load();
            else if (SceneManager.requestedScene != null)
            {
                Console.WriteLine("Scene " + SceneManager.requestedScene + " is not part of this project: the run ends.");
                return;
            }
        }
    }

    // Loads the GamePlay scene anew and runs its first frame (Awake, Start, Update). Statics and
    // PlayerPrefs stay.
    public static GamePlayScript Load()
    {
        SceneManager.requestedScene = null;
        Engine.Clear();
        var game = Scene.Build();
        var before = Snapshot();
        Engine.Frame();
        PrintChanges(before);
        return game;
    }

    static void Command(GamePlayScript game, string[] words)
    {
        if (words.Length == 0)
            return;
        try
        {
            if (words[0] == "wait")
                Engine.Run(float.Parse(words[1]));
            else if (words[0] == "set")
            {
                object target = words[1] == "m_ForwardAmount" ? game.machanic.GetComponent<ThirdPersonCharacter>() : game;
                var field = target.GetType().GetField(words[1]) ?? throw new ArgumentException("no such field");
                field.SetValue(target, Convert.ChangeType(words[2], field.FieldType));
            }
            else
            {
                var handler = typeof(GamePlayScript).GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                (handler ?? throw new ArgumentException("no such handler")).Invoke(game, words.Skip(1).Select(word => (object)int.Parse(word)).ToArray());
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("Can't take \"" + string.Join(' ', words) + "\": " + (e.InnerException ?? e).Message);
        }
    }

    // The public values of every object, component and static that the game touches.
    static Dictionary<(object owner, string member), string> Snapshot()
    {
        var values = new Dictionary<(object, string), string>();
        foreach (var o in Engine.objects)
        {
            values[(o, "active")] = o.activeSelf.ToString();
            values[(o, "parent")] = Path(o.transform.parent);
            foreach (var component in o.components)
                AddFields(values, component, component);
        }
        foreach (var type in new[] { typeof(Time), typeof(iTween), typeof(PlayerPrefs), typeof(GameConstants), typeof(GamePlayScript), typeof(MainMenuScript) })
            AddFields(values, type, null);
        return values;
    }

    static void AddFields(Dictionary<(object, string), string> values, object owner, object instance)
    {
        var type = instance?.GetType() ?? (Type)owner;
        foreach (var field in type.GetFields(BindingFlags.Public | (instance == null ? BindingFlags.Static : BindingFlags.Instance)))
        {
            var value = field.GetValue(instance);
            if (value is IDictionary entries)
                foreach (DictionaryEntry entry in entries)
                    values[(owner, field.Name + "[" + entry.Key + "]")] = Show(entry.Value);
            else if (!field.IsLiteral)
                values[(owner, field.Name)] = Show(value);
        }
    }

    static string Show(object value) => value switch
    {
        null => "none",
        Material material => material.color.ToString(),
        Component component => Path(component.transform),
        UnityEngine.Object named => named.name,
        string text => text,
        IEnumerable items => string.Join(", ", items.Cast<object>().Select(Show)),
        _ => value.ToString()
    };

    static string Path(Transform t) => t == null ? "none" : t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;

    // Prints each value that changed, new statics and new objects.
    static void PrintChanges(Dictionary<(object owner, string member), string> before)
    {
        foreach (var ((owner, member), value) in Snapshot())
        {
            var label = owner switch
            {
                GameObject o => Path(o.transform) + " " + member,
                Component c => Path(c.transform) + " " + c.GetType().Name + "." + member,
                _ => ((Type)owner).Name + "." + member
            };
            if (before.TryGetValue((owner, member), out var old))
            {
                if (old != value)
                    Console.WriteLine("  " + label + ": " + old + " -> " + value);
            }
            else if (owner is Type || member == "active")
                Console.WriteLine("  " + label + ": " + value + " (new)");
        }
    }
}
