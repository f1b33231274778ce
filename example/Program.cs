using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays the engine's part for the game's scripts: starts at the Intro scene, runs frames with a
/// fixed step and takes one command a line from standard input (see the README).
/// </summary>
public static class Program {
    public const float Step = 0.02f;
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public static void Main() {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) {
            try {
                Run(line.Trim());
            } catch (Exception e) {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    public static void Start() {
        Engine.buildScene = Scenes.Build;
        Engine.quit = false;
        Time.timeScale = 1;
        Application.LoadLevel("Intro");
        Engine.Frame(Step);
    }

    /// <summary>Runs one command; every command but show and wait is followed by one frame.</summary>
    public static void Run(string command) {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        if (words[0] == "show") {
            Show();
            return;
        }
        if (words[0] == "wait") {
            Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
            return;
        }
        string trigger = words[0] switch { "enter" => "OnTriggerEnter", "stay" => "OnTriggerStay", "exit" => "OnTriggerExit", _ => null };
        if (trigger != null) {
            Collider other = Named(words[2]).GetComponentInChildren<Collider>();
            if (other == null) throw new ArgumentException(words[2] + " has no collider");
            Engine.Trigger(Named(words[1]), trigger, other);
        } else {
            Press(command);
        }
        Engine.Frame(Step);
    }

    public static void Wait(float seconds) {
        for (int i = 0; i < Math.Round(seconds / Step); i++) Engine.Frame(Step);
    }

    /// <summary>
    /// Type.Method calls the method on the active component of that type, as a button does;
    /// Type.field=value sets the field, as a picker or a slider does.
    /// </summary>
    static void Press(string command) {
        int dot = command.IndexOf('.'), equals = command.IndexOf('=');
        if (dot < 0) throw new ArgumentException("unknown command " + command);
        Type type = typeof(Menu).Assembly.GetType(command.Substring(0, dot));
        MonoBehaviour target = type == null ? null : Array.Find(UnityEngine.Object.FindObjectsOfType<MonoBehaviour>(), type.IsInstanceOfType);
        if (target == null) throw new ArgumentException("no active " + command.Substring(0, dot));
        if (equals < 0) {
            MethodInfo method = type.GetMethod(command.Substring(dot + 1), Members, null, Type.EmptyTypes, null);
            if (method == null) throw new ArgumentException("no method " + command);
            method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        } else {
            FieldInfo field = type.GetField(command.Substring(dot + 1, equals - dot - 1), Members);
            if (field == null) throw new ArgumentException("no field " + command);
            field.SetValue(target, Value(command.Substring(equals + 1), field.FieldType));
        }
    }

    /// <summary>A number, a flag or a text; an obscured type through its conversion.</summary>
    static object Value(string text, Type type) {
        foreach (MethodInfo conversion in type.GetMethods())
            if (conversion.Name == "op_Implicit" && conversion.ReturnType == type)
                return conversion.Invoke(null, new[] { Value(text, conversion.GetParameters()[0].ParameterType) });
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static GameObject Named(string name) {
        GameObject go = GameObject.Find(name);
        if (go == null) throw new ArgumentException("no active object " + name);
        return go;
    }

    static void Show() {
        Console.WriteLine("scene " + Application.loadedLevelName);
        foreach (GameObject panel in Scenes.panels)
            if (panel.activeInHierarchy) Console.WriteLine("[" + panel.name + "]");
        foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
            if (label.text.Length > 0) Console.WriteLine(label.gameObject.name + ": " + label.text);
    }
}
