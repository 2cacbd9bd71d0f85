// The Unity player's part: the frame loop, the scenes and the player's actions (wait, click, call, type, key, network, pause, resume, screen, quit).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Drives the game from text commands. The constructor resets Engine, points persistent data at the
/// given folder, hands Engine the scene names and builder, loads scene 0 and runs one frame.
/// Execute splits a line into a command word and the rest, runs it, and for most actions follows
/// with one Engine.Frame. A quit request only sets a flag through Engine.QuitHandler; the end of
/// Execute checks it and calls Engine.Quit once. Click, type and screen find objects by path suffix
/// among active GameObjects and read their components through one lookup.
/// </summary>
public class Host
{
    readonly TextWriter output;
    public bool Quitted { get; private set; }
    /// <summary>
    /// Set by the quit handler during any command and acted on at the end of Execute.
    /// </summary>
    bool quitRequested;

    public Host(string dataFolder, TextWriter output)
    {
        this.output = output;
        // Reset comes first so the scene hooks and reachability set below are not cleared.
        Engine.Reset();
        Directory.CreateDirectory(dataFolder);
        Application.persistentDataPath = Path.GetFullPath(dataFolder);
        Engine.SceneNames = Scenes.Names;
        Engine.BuildScene = Scenes.Build;
        Engine.NetworkReachable = true;
        Engine.QuitHandler = () => quitRequested = true;
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    public void Execute(string line)
    {
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are ignored.
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        // Everything after the first word, inner spaces kept; "wait 2.5" gives "2.5".
        var rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
        try
        {
            switch (words[0])
            {
                case "wait": Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture)); break;
                case "click": Click(rest); Engine.Frame(); break;
                case "call": Call(words.Skip(1).ToArray()); Engine.Frame(); break;
                // The first word after type names the object and the rest is the text: "type nick
                // ab cd" types "ab cd" into nick.
                case "type": Type(words[1], rest.Substring(words[1].Length).Trim()); Engine.Frame(); break;
                case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest)); Engine.Frame(); break;
                case "network": Engine.NetworkReachable = rest == "on"; Engine.Frame(); break;
                case "pause": case "resume": Engine.Pause(words[0] == "pause"); Engine.Frame(); break;
                case "screen": Screen(); break;
                case "quit": Application.Quit(); break;
                default: output.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            output.WriteLine("cannot do: " + line + " (" + e.Message + ")");
        }
        catch (Exception e)
        {
            Debug.LogException(e is TargetInvocationException ? e.InnerException : e);
        }
        // Quitted stays true afterwards, so Engine.Quit runs at most once and Program stops
        // reading input.
        if (quitRequested && !Quitted)
        {
            Quitted = true;
            Engine.Quit();
        }
    }

    static IEnumerable<GameObject> Active() => Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>();

    public static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

    GameObject Find(string name)
    {
        // Matches on a whole-name suffix: "Menu/Left menu" finds UI/Menu/Left menu, but "Settings"
        // does not find QuickSettings; among several matches the last one wins.
        var found = Active().LastOrDefault(g => ("/" + PathOf(g.transform)).EndsWith("/" + name));
        if (found == null) output.WriteLine("no active object " + name);
        return found;
    }

    // The components of the live objects, read without the engine's placeholder rule that adds a missing component on request.
    static ILookup<GameObject, Component> Components() =>
        Object.FindObjectsOfType(typeof(Component)).Cast<Component>().ToLookup(c => c.gameObject);

    /// <summary>
    /// Besides the UI types, any component with an OnMouseDown method, public or not, counts as
    /// tappable.
    /// </summary>
    static bool Tappable(Component c) => c is Button || c is Toggle || c is EventTrigger || c is IPointerClickHandler
        || c.GetType().GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null;

    void Click(string name)
    {
        var target = Find(name);
        if (target == null) return;
        // Only the first tappable component is used; a non-interactable Selectable prints a
        // message instead of acting.
        foreach (var c in Components()[target].Where(Tappable))
        {
            if (c is Selectable s && !s.interactable) output.WriteLine(name + " cannot be tapped now");
            else if (c is Button button) button.onClick.Invoke();
            else if (c is Toggle toggle) toggle.isOn = !toggle.isOn;
            else if (c is EventTrigger trigger)
                foreach (var entry in trigger.triggers.Where(e => e.eventID == EventTriggerType.PointerClick).ToList())
                    entry.callback.Invoke(new BaseEventData());
            else if (c is IPointerClickHandler handler) handler.OnPointerClick(new PointerEventData());
            else c.GetType().GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(c, null);
            return;
        }
        output.WriteLine(name + " cannot be tapped");
    }

    void Call(string[] words)
    {
        var parts = words[0].Split('.');
        var type = typeof(Player).Assembly.GetType(parts[0]) ?? throw new ArgumentException("no type " + parts[0]);
        // Accepts Type.Method or Type.N.Method, where N counts live objects from 1;
        // "Stand.2.Repair" calls Repair on the second live Stand.
        var index = parts.Length == 3 ? int.Parse(parts[1]) : 1;
        var name = parts[parts.Length - 1];
        var args = words.Skip(1).ToArray();
        // The first public method with this name and this number of arguments is chosen.
        var method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length) ?? throw new ArgumentException("no method " + name);
        object target = null;
        if (!method.IsStatic)
        {
            var live = Object.FindObjectsOfType(type);
            if (live.Length < index) throw new ArgumentException("no live " + type.Name + " number " + index);
            target = live[index - 1];
        }
        // Enum parameters are parsed by name; the others are converted with the invariant culture,
        // so decimals use a dot.
        var values = method.GetParameters().Select((p, i) => p.ParameterType.IsEnum
            ? Enum.Parse(p.ParameterType, args[i]) : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        var result = method.Invoke(target, values);
        // A returned IEnumerator runs as a coroutine on the target MonoBehaviour; any other
        // non-void result is printed.
        if (result is IEnumerator routine && target is MonoBehaviour owner) owner.StartCoroutine(routine);
        else if (method.ReturnType != typeof(void)) output.WriteLine(result);
    }

    void Type(string name, string text)
    {
        var target = Find(name);
        // Only the first InputField on the object is used.
        var field = target == null ? null : Components()[target].OfType<InputField>().FirstOrDefault();
        if (field == null) return;
        field.text = text;
        // Setting the text alone does not fire onEndEdit, so it is invoked here with the typed
        // text.
        field.onEndEdit.Invoke(text);
    }

    /// <summary>
    /// Prints one line for each active object that has text or a tappable component, as path, then
    /// ": text", then "[tap]" with on or off for toggles, or "[disabled]".
    /// </summary>
    void Screen()
    {
        var components = Components();
        foreach (var g in Active())
        {
            var parts = components[g].ToList();
            // The first TMP text wins, then a UI Text, then an InputField.
            var text = parts.OfType<TMP_Text>().FirstOrDefault()?.text ?? parts.OfType<Text>().FirstOrDefault()?.text ?? parts.OfType<InputField>().FirstOrDefault()?.text;
            var tap = parts.FirstOrDefault(Tappable);
            if (string.IsNullOrEmpty(text) && tap == null) continue;
            output.WriteLine(PathOf(g.transform) + (string.IsNullOrEmpty(text) ? "" : ": " + text)
                + (tap == null ? "" : tap is Selectable s && !s.interactable ? " [disabled]" : " [tap]" + (tap is Toggle t ? (t.isOn ? " on" : " off") : "")));
        }
    }
}
