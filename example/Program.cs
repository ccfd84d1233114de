/*
 * Drives the scene from a text script. Each non-blank line is split into words, keeping
 * double-quoted groups whole. The words go by reflection to the first matching method, either on a
 * named object's components or on a static type of the game assembly. After each command, frames
 * run until idle and Show prints the screen's difference from the last snapshot: + for lines that
 * appeared and - for lines that vanished. A failing command prints its innermost exception's
 * message and the loop goes on; when input ends, preferences are saved.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts a level (1 home, 2 level select, 3 play) and plays the engine's part: reads commands from
/// standard input, one a line, `OBJECT METHOD [ARG...]` as a button click, or `online` / `offline`;
/// after each it runs frames until nothing is pending and prints what changed on screen.
/// </summary>
public static class Program
{
    /// <summary>
    /// The previous snapshot that Show compares against. It starts empty, so the first Show prints
    /// every line with a +.
    /// </summary>
    static List<string> shown = new List<string>();

    public static void Main(string[] args)
    {
        // Preferences are read from and saved to this file in the working directory.
        PlayerPrefs.path = "playerprefs.json";
        // With no argument the home level 1 loads; a non-numeric argument throws from int.Parse
        // before any command is read.
        Scene.Load(args.Length > 0 ? int.Parse(args[0]) : 1);
        Show();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line);
            try
            {
                // The pattern takes either a quoted run or a run of non-spaces, so Cart Buy "two
                // words" gives three words, the last one without its quotes.
                Run(Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(match => match.Value.Trim('"')).ToArray());
                // Frames run only when the command did not throw; Show below runs either way.
                Frames.RunUntilIdle();
            }
            catch (Exception e)
            {
                // GetBaseException unwraps the TargetInvocationException that MethodInfo.Invoke
                // puts around an invoked method's own exception.
                Console.WriteLine("error: " + e.GetBaseException().Message);
            }
            Show();
        }
        // Preferences are written only when standard input ends; an unhandled crash in the loop
        // saves nothing.
        PlayerPrefs.Save();
    }

    static void Run(string[] words)
    {
        // These two words only switch the reachability flag that scripts read; no method is looked
        // up.
        if (words[0] == "online" || words[0] == "offline")
        {
            Application.internetReachability = words[0] == "online" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            return;
        }
        string[] args = words.Skip(2).ToArray();
        GameObject target = Find(words[0]);
        // A found object offers its components in order. Otherwise a single null owner makes the
        // loop try a static method on a type named by the first word.
        IEnumerable<object> owners = target != null ? target.GetComponents<Component>() : new object[] { null };
        // The type is looked up by full name in the assembly that holds CartController, so a type
        // inside a namespace needs that namespace in the word.
        Type staticType = typeof(CartController).Assembly.GetType(words[0]);
        foreach (object owner in owners)
        {
            Type type = owner != null ? owner.GetType() : staticType;
            // A method matches by name and by argument count, between its required and its total
            // parameter count; argument types are not checked. For example, Foo(int a, bool b =
            // false) takes one or two arguments. With an owner, static methods match too, and the
            // first match in GetMethods order wins.
            MethodInfo method = type?.GetMethods().FirstOrDefault(m => m.Name == words[1] && (owner != null || m.IsStatic)
                && m.GetParameters().Count(p => !p.IsOptional) <= args.Length && args.Length <= m.GetParameters().Length);
            if (method != null)
            {
                ParameterInfo[] parameters = method.GetParameters();
                // Arguments left off at the end take the parameter's default value.
                method.Invoke(owner, parameters.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray());
                return;
            }
        }
        // Printed when no owner has a match, including when the first word names neither an object
        // nor a type.
        Console.WriteLine("no method " + words[1] + " on " + words[0]);
    }

    // As a button click passes it: int, float, bool, string, enum, or a component of a named object.
    static object Convert(string arg, Type type)
    {
        // InvariantCulture makes "0.5" parse the same on any machine; bool accepts "true" or
        // "false" in any case.
        if (type == typeof(int) || type == typeof(float) || type == typeof(bool) || type == typeof(string))
        {
            return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
        }
        if (type.IsEnum)
        {
            // Enum names match case-insensitively, so "rainbow" gives RAINBOW.
            return Enum.Parse(type, arg, true);
        }
        // Any other type, or a name that finds no object, passes null. GetComponent goes through
        // reflection because the type is known only at run time.
        GameObject named = typeof(Component).IsAssignableFrom(type) ? Find(arg) : null;
        return named == null ? null : typeof(GameObject).GetMethod("GetComponent").MakeGenericMethod(type).Invoke(named, null);
    }

    // An object by its name or the end of its path (a second twin is NAME#2), active or not.
    static GameObject Find(string name)
    {
        // Putting "/" before both sides makes "Coins" match "HUD/Coins" but not "HUD/FreeCoins".
        // The first match in Walk's order wins.
        return Walk().FirstOrDefault(pair => ("/" + pair.Key).EndsWith("/" + name)).Value;
    }

    /// <summary>
    /// Walks a depth-first preorder over every root and child, inactive ones included. Roots and
    /// children are pushed in reverse so that the stack pops them first to last. Destroyed roots
    /// compare equal to null and are skipped.
    /// </summary>
    static IEnumerable<KeyValuePair<string, GameObject>> Walk()
    {
        Stack<KeyValuePair<string, GameObject>> todo = new Stack<KeyValuePair<string, GameObject>>();
        foreach (GameObject root in Enumerable.Reverse(Scene.roots).Where(root => root != null))
        {
            todo.Push(new KeyValuePair<string, GameObject>(root.name, root));
        }
        while (todo.Count > 0)
        {
            KeyValuePair<string, GameObject> pair = todo.Pop();
            yield return pair;
            for (int i = pair.Value.transform.childCount - 1; i >= 0; i--)
            {
                GameObject child = pair.Value.transform.GetChild(i).gameObject;
                // Counts earlier siblings with the same name. The first child named X keeps the
                // path P/X, the second becomes P/X#2 and the third P/X#3.
                int twins = Enumerable.Range(0, i).Count(j => pair.Value.transform.GetChild(j).gameObject.name == child.name);
                todo.Push(new KeyValuePair<string, GameObject>(pair.Key + "/" + child.name + (twins > 0 ? "#" + (twins + 1) : ""), child));
            }
        }
    }

    // Prints the lines of the screen that changed: each active object with what it shows.
    static void Show()
    {
        // The two state lines are always present, so a state change prints as a - and + pair.
        List<string> now = new List<string>
        {
            "state: home " + HomeScene.home.state + ", game " + CoinManager.action.gameState,
            "volume: " + AudioListener.volume.ToString(CultureInfo.InvariantCulture),
        };
        // Only objects active in the hierarchy appear, each as its path followed by its
        // components' descriptions.
        foreach (KeyValuePair<string, GameObject> pair in Walk().Where(pair => pair.Value.activeInHierarchy))
        {
            now.Add(string.Join(" ", new[] { pair.Key }.Concat(pair.Value.GetComponents<Component>().Select(Describe).Where(text => text != null))));
        }
        // Except works on sets, so duplicate lines count once and a change of order alone prints
        // nothing.
        foreach (string gone in shown.Except(now))
        {
            Console.WriteLine("- " + gone);
        }
        foreach (string added in now.Except(shown))
        {
            Console.WriteLine("+ " + added);
        }
        shown = now;
    }

    static string Describe(Component component)
    {
        switch (component)
        {
            case Text text:
                Color c = text.color;
                // White text prints no colour. Any other colour prints its channels to three
                // decimals, for example " colour 1 0.502 0". CRLF breaks become " / ".
                return "\"" + text.text.Replace("\r\n", " / ") + "\"" + (c.r == 1f && c.g == 1f && c.b == 1f ? "" : string.Format(CultureInfo.InvariantCulture, " colour {0:0.###} {1:0.###} {2:0.###}", c.r, c.g, c.b));
            case Image image:
                return image.sprite == null ? "(no icon)" : "icon " + image.sprite.texture.width + "x" + image.sprite.texture.height;
            case Button button:
                return button.interactable ? "[button]" : "[button disabled]";
            case Animator animator:
                // An animator appears only while its "fly" bool is set.
                return animator.GetBool("fly") ? "flying" : null;
            case AudioSource music:
                return music.isPlaying ? "music playing" : "music paused";
            case GameplayController play:
                // The flags join as, for example, "False True False False".
                return "shots " + play.shootsLeft + ", lanterns full: " + string.Join(" ", play.bottleFull);
            default:
                return null;
        }
    }
}
