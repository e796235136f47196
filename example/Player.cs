// The start's input: one tap a line, with frames run between them, and what the player sees printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns text commands into calls on the built scene: each is echoed as "&gt; " plus the command,
/// run, and its output or error printed on the lines after it.
/// </summary>
public static class Player
{
    /// <summary>
    /// Only public members are found, instance or static, so a command can never reach a private
    /// method, property or field.
    /// </summary>
    const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

    /// <summary>
    /// Lines run in input order until ReadLine returns null at end of input, and a failing line
    /// does not stop the ones after it because Execute catches its exception.
    /// </summary>
    public static void Run(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    public static void Execute(string line)
    {
        // With a limit of four, the fourth word keeps the rest of the line: "call Text SetText
        // HELLO THERE" gives the argument "HELLO THERE", and repeated spaces are dropped.
        string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with '#' are skipped without being echoed.
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        Console.WriteLine("> " + line.Trim());
        try
        {
            switch (words[0])
            {
                case "call":
                    // A command with too few words throws IndexOutOfRangeException here, which the
                    // catch below prints like any other error.
                    Call(words[1], words[2], words.Length > 3 ? words[3] : null);
                    EngineHost.Frame();
                    break;
                case "wait":
                    // The seconds are read with the invariant culture, so "0.5" means half a
                    // second under any locale.
                    EngineHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "touch":
                    EngineHost.Touch(Find(words[1]), Find(words[2]));
                    EngineHost.Frame();
                    break;
                case "untouch":
                    EngineHost.Untouch(Find(words[1]), Find(words[2]));
                    EngineHost.Frame();
                    break;
                case "collide":
                    EngineHost.Collide(Find(words[1]), Find(words[2]));
                    EngineHost.Frame();
                    break;
                case "show":
                    // "show prefs KEY" reads a saved preference; any other "show TARGET NAME"
                    // prints a member's value through Format.
                    Console.WriteLine(words[1] == "prefs" ? Pref(words[2]) : Format(Show(words[1], words[2])));
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception e)
        {
            // Invoke wraps an exception thrown inside the called method in
            // TargetInvocationException, so the inner one is printed to show the game's own
            // message.
            Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
        }
    }

    static GameObject Find(string name)
    {
        return EngineHost.Find(name) ?? throw new ArgumentException("no object named " + name);
    }

    // A component type's name stands for the scene's first component of that type; an object's
    // name for the object and its components.
    static IEnumerable<object> Targets(string target)
    {
        // A component type name is checked before object names, so if an object is named like a
        // component type, the first component of that type in EngineHost.Objects wins.
        Component component = EngineHost.Objects.SelectMany(o => o.GetComponents<Component>()).FirstOrDefault(c => c.GetType().Name == target);
        if (component != null)
        {
            return new object[] { component };
        }
        GameObject obj = Find(target);
        // The object comes before its components, so a member on GameObject itself, such as
        // SetActive, is tried first.
        return new object[] { obj }.Concat(obj.GetComponents<Component>());
    }

    // A button's method, with the argument parsed as its parameter; a slider or field is set.
    static void Call(string target, string name, string arg)
    {
        foreach (object owner in Targets(target))
        {
            // The method must match both the name and the arity: no parameters when there is no
            // argument, exactly one when there is.
            MethodInfo method = owner.GetType().GetMethods(Members).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (arg == null ? 0 : 1));
            if (method != null)
            {
                object result = method.Invoke(owner, arg == null ? null : new[] { Parse(arg, method.GetParameters()[0].ParameterType) });
                if (method.ReturnType != typeof(void))
                {
                    Console.WriteLine(Format(result));
                }
                return;
            }
            // When an owner has no matching method, only a writable property can be set, and only
            // if an argument was given; fields are never set here, and the search moves on to the
            // next owner.
            PropertyInfo property = owner.GetType().GetProperty(name, Members);
            if (arg != null && property != null && property.CanWrite)
            {
                property.SetValue(owner, Parse(arg, property.PropertyType));
                return;
            }
        }
        throw new ArgumentException("no " + name + " on " + target);
    }

    static object Parse(string arg, Type type)
    {
        // Strings pass through unchanged; other types go through Convert.ChangeType, so "3"
        // becomes int 3, and text that cannot convert throws and is printed as an error.
        return type == typeof(string) ? arg : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    static object Show(string target, string name)
    {
        foreach (object owner in Targets(target))
        {
            // A property is preferred to a field of the same name.
            PropertyInfo property = owner.GetType().GetProperty(name, Members);
            FieldInfo field = owner.GetType().GetField(name, Members);
            if (property != null || field != null)
            {
                return property != null ? property.GetValue(owner) : field.GetValue(owner);
            }
            // Naming the component's own type returns the component, so "show Item3 Animator"
            // prints the formatted animator.
            if (owner is Component component && component.GetType().Name == name)
            {
                return component;
            }
        }
        throw new ArgumentException("no " + name + " on " + target);
    }

    static string Format(object value)
    {
        // Case order matters: the Unity types are matched before ICollection and IFormattable, so
        // a list prints only its count and numbers print in invariant form.
        switch (value)
        {
            case null:
                return "null";
            case Text text:
                return text.text;
            case Image image:
                return image.color + " size " + image.rectTransform.sizeDelta;
            case GameObject obj:
                return obj.activeSelf ? "active" : "inactive";
            case Animator animator:
                // Only the last five triggers are listed: with 7 triggers, Skip(2) leaves the 3rd
                // to the 7th.
                string triggers = animator.Triggers.Count == 0 ? "" : " triggers " + string.Join(",", animator.Triggers.Skip(Math.Max(0, animator.Triggers.Count - 5)));
                return string.Join(" ", animator.Integers.Select(p => p.Key + "=" + p.Value)) + triggers;
            case Slider slider:
                return Format(slider.normalizedValue);
            case ScrollRect scrollRect:
                return Format(scrollRect.verticalNormalizedPosition);
            case AudioSource source:
                return source.isPlaying ? "playing " + source.clip?.name : "stopped";
            case ICollection list:
                return "count " + list.Count;
            case IFormattable number:
                return number.ToString(null, CultureInfo.InvariantCulture);
            default:
                return value.ToString();
        }
    }

    static string Pref(string key)
    {
        // A missing key prints "none"; otherwise the value is tried as a string first, then as an
        // int using int.MinValue as the not-found default, and last as a float.
        if (!PlayerPrefs.HasKey(key))
        {
            return "none";
        }
        string text = PlayerPrefs.GetString(key, null);
        return text ?? (PlayerPrefs.GetInt(key, int.MinValue) != int.MinValue ? PlayerPrefs.GetInt(key).ToString() : PlayerPrefs.GetFloat(key).ToString(CultureInfo.InvariantCulture));
    }
}
