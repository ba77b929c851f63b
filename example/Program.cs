using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using Fenratro;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The engine's part: makes the Game object, runs the frames and turns each line of standard
/// input into a click, an event or a wait:
///   press &lt;UIType&gt; &lt;callback&gt; [arguments]   calls the callback (or button method) of the open window
///   send &lt;EVENT&gt; [&lt;ArgsType&gt; &lt;Property&gt;=&lt;value&gt;...]   sends the event to the main state machine
///   wait &lt;seconds&gt;                             runs frames
/// After each command a second of frames runs; frames take their real time. The end of the input
/// ends the run.
/// </summary>
public static class Program
{
    const float Frame = 1 / 30f;
    const float Settle = 1f;

    public static void Main()
    {
        HostLoop.Install();
        new GameObject(GameConfig.MainGameObjectName).AddComponent<Game>();
        Run(Settle);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
                continue;
            Console.WriteLine("> " + string.Join(" ", words));
            try
            {
                switch (words[0])
                {
                    case "press" when words.Length >= 3:
                        Press(words[1], words[2], words.Skip(3).ToArray());
                        break;
                    case "send" when words.Length >= 2:
                        Game.FSM.SendEvent(words[1], words.Length > 2 ? MakeArgs(words[2], words.Skip(3)) : null);
                        break;
                    case "wait" when words.Length == 2:
                        Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                        continue;
                    default:
                        Console.WriteLine("Commands: press <UIType> <callback> [arguments] | send <EVENT> [<ArgsType> <Property>=<value>...] | wait <seconds>");
                        continue;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
            }
            Run(Settle);
        }
    }

    /// <summary>
    /// Frames take their real time, as the engine's do, so work on other threads (a save) goes on
    /// between them.
    /// </summary>
    static void Run(float seconds)
    {
        var clock = Stopwatch.StartNew();
        for (int frame = 1; frame * Frame <= seconds + 1e-6; frame++)
        {
            HostLoop.Step(Frame);
            Thread.Sleep(Math.Max(0, (int)(frame * Frame * 1000 - clock.ElapsedMilliseconds)));
        }
    }

    /// <summary>
    /// A click: the window's callback field, else its public method of that name.
    /// </summary>
    static void Press(string uiType, string callback, string[] arguments)
    {
        MonoBehaviour ui = Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == uiType && b.isActiveAndEnabled);
        if (ui == null)
        {
            Console.WriteLine($"{uiType} is not open");
            return;
        }
        Type type = ui.GetType();
        if (type.GetField(callback) is FieldInfo field && typeof(Delegate).IsAssignableFrom(field.FieldType))
        {
            var action = (Delegate)field.GetValue(ui);
            if (action == null)
                Console.WriteLine($"{uiType}.{callback} does nothing now");
            else
                action.DynamicInvoke(Convert(arguments, action.Method.GetParameters()));
        }
        else if (type.GetMethod(callback) is MethodInfo method)
        {
            method.Invoke(ui, Convert(arguments, method.GetParameters()));
        }
        else
        {
            Console.WriteLine($"{uiType} has no {callback}");
        }
    }

    static object[] Convert(string[] arguments, ParameterInfo[] parameters)
    {
        return parameters.Select((p, i) => i < arguments.Length ? Parse(arguments[i], p.ParameterType) : p.DefaultValue).ToArray();
    }

    /// <summary>
    /// An event's arguments: the game's EventArgs type of that name with the given properties (or
    /// fields) set.
    /// </summary>
    static EventArgs MakeArgs(string typeName, IEnumerable<string> assignments)
    {
        Type type = typeof(Game).Assembly.GetTypes().FirstOrDefault(t => t.Name == typeName && typeof(EventArgs).IsAssignableFrom(t))
            ?? throw new ArgumentException("No event arguments named " + typeName);
        var args = (EventArgs)Activator.CreateInstance(type);
        foreach (string assignment in assignments)
        {
            string[] pair = assignment.Split('=', 2);
            string value = pair.Length > 1 ? pair[1] : "";
            if (type.GetProperty(pair[0]) is PropertyInfo property)
                property.SetValue(args, Parse(value, property.PropertyType));
            else if (type.GetField(pair[0]) is FieldInfo field)
                field.SetValue(args, Parse(value, field.FieldType));
            else
                throw new ArgumentException($"{typeName} has no {pair[0]}");
        }
        return args;
    }

    /// <summary>
    /// Vectors are written x,y,z and lists a,b,c.
    /// </summary>
    static object Parse(string text, Type type)
    {
        if (type == typeof(string))
            return text;
        if (type.IsEnum)
            return Enum.Parse(type, text, true);
        if (type == typeof(List<string>))
            return text.Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
        if (type == typeof(Vector3))
        {
            float[] v = text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            return new Vector3(v[0], v[1], v[2]);
        }
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }
}
