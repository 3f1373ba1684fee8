// The host's part of Unity: it registers the scene builders with the engine stand-in, loads the
// first scene, and turns the player's commands into clicks, typing, key presses and frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class Host
{
    public bool QuitRequested { get; private set; }

    public Host()
    {
        // The game writes and reads its saves' numbers in the current culture; saves are made in the invariant one.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Application.quitting += () => QuitRequested = true;
    }

    /// <summary>Scene 0 is the game; scene 1 is the translation tool.</summary>
    public void Boot(int scene = 0)
    {
        PlayerLoop.RegisterScene(0, () => new GameScene().Build());
        PlayerLoop.RegisterScene(1, () => new TranslationScene().Build());
        SceneManager.LoadScene(scene);
        PlayerLoop.Frame();
    }

    /// <summary>Runs one command; every command but wait is followed by one frame.</summary>
    public void Execute(string line)
    {
        var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return;
        switch (parts[0])
        {
            case "click" when parts.Length > 1: Click(string.Join(" ", parts.Skip(1))); break;
            case "type" when parts.Length > 1: Type(parts[1], parts.Length > 2 ? parts[2] : ""); break;
            case "key" when parts.Length > 1 && Enum.TryParse(parts[1], out KeyCode key): Input.Press(key); break;
            case "hold" when parts.Length > 2 && Enum.TryParse(parts[1], out KeyCode held): Hold(held, float.Parse(parts[2], CultureInfo.InvariantCulture)); break;
            case "hover" when parts.Length > 1: Hover(string.Join(" ", parts.Skip(1))); break;
            case "drag" when parts.Length > 2: Drag(parts[1], parts[2]); break;
            case "wait" when parts.Length > 1: PlayerLoop.Run(float.Parse(parts[1], CultureInfo.InvariantCulture)); return;
            case "show": foreach (var text in ShownTexts()) Console.WriteLine(text); break;
            case "quit": QuitRequested = true; return;
            default: Console.WriteLine("Unknown command: " + line); return;
        }
        PlayerLoop.Frame();
    }

    /// <summary>A click on the active, interactable button or toggle of that name that no canvas group shields from the pointer.</summary>
    public void Click(string name)
    {
        var button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name && b.interactable && b.enabled && Reachable(b));
        var toggle = Object.FindObjectsOfType<Toggle>().FirstOrDefault(t => t.name == name && t.interactable && t.enabled && Reachable(t));
        try
        {
            // As Unity's event system does, an exception in a click's handlers is logged.
            if (button != null) button.onClick.Invoke();
            else if (toggle != null) toggle.isOn = !toggle.isOn;
            else Console.WriteLine("No active button " + name);
        }
        catch (Exception e)
        {
            Debug.LogException(e is System.Reflection.TargetInvocationException t ? t.InnerException : e);
        }
    }

    /// <summary>Types into the active input field of that name, or sets the slider of that name to the number.</summary>
    public void Type(string name, string text)
    {
        var field = Object.FindObjectsOfType<InputField>().FirstOrDefault(f => f.name == name && f.interactable && Reachable(f));
        var slider = Object.FindObjectsOfType<Slider>().FirstOrDefault(s => s.name == name && s.interactable && Reachable(s));
        if (field != null)
        {
            field.text = text;
            field.onEndEdit.Invoke(text);
        }
        else if (slider != null && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
            slider.value = value;
        else
            Console.WriteLine("No active input field " + name);
    }

    static bool Reachable(Component target) => !GraphicRaycaster.BlockedByGroup(target.transform);

    /// <summary>The active object of that name, or of that path of names ("DiskTray/Disk1") from one.</summary>
    static GameObject Find(string path)
    {
        var names = path.Split('/', 2);
        return Object.FindObjectsOfType<Transform>().Where(t => t.name == names[0])
            .Select(t => names.Length > 1 ? t.Find(names[1]) : t).FirstOrDefault(t => t != null && t.gameObject.activeInHierarchy)?.gameObject;
    }

    PointerEventData Pointer() => new PointerEventData(EventSystem.current) { position = Input.mousePosition };

    /// <summary>The key goes down on the next frame and stays held for that long; it comes up on the frame after.</summary>
    public void Hold(KeyCode key, float seconds)
    {
        Input.Hold(key);
        PlayerLoop.Run(seconds);
        Input.Release(key);
    }

    GameObject hovered;

    /// <summary>The pointer moves onto the object: the one it was over gets pointer exit, this one pointer enter.</summary>
    public void Hover(string name)
    {
        var target = Find(name);
        if (target == null || !Reachable(target.transform))
        {
            Console.WriteLine("No active object " + name);
            return;
        }
        Input.mousePosition = target.transform.position;
        if (hovered != null) ExecuteEvents.Execute(hovered, Pointer(), ExecuteEvents.pointerExitHandler);
        hovered = target;
        ExecuteEvents.Execute(target, Pointer(), ExecuteEvents.pointerEnterHandler);
    }

    /// <summary>
    /// A drag with the left button, as the event system delivers it: pressed on the object, begin
    /// drag, the pointer moved over the target's centre with a drag event there, one frame held
    /// over it, then released with end drag. The game's handlers decide what the drop does.
    /// </summary>
    public void Drag(string name, string target)
    {
        var dragged = Find(name);
        var over = Find(target);
        if (dragged == null || over == null || !Reachable(dragged.transform))
        {
            Console.WriteLine("No active object " + (dragged == null || !Reachable(dragged.transform) ? name : target));
            return;
        }
        Input.mousePosition = dragged.transform.position;
        Input.Hold(KeyCode.Mouse0);
        PlayerLoop.Frame();
        ExecuteEvents.Execute(dragged, Pointer(), ExecuteEvents.beginDragHandler);
        Input.mousePosition = over.transform.position;
        ExecuteEvents.Execute(dragged, Pointer(), ExecuteEvents.dragHandler);
        PlayerLoop.Frame();
        Input.Release(KeyCode.Mouse0);
        ExecuteEvents.Execute(dragged, Pointer(), ExecuteEvents.endDragHandler);
    }

    /// <summary>The texts on screen: every active Text and TMP_Text that shows something.</summary>
    public List<string> ShownTexts() =>
        Object.FindObjectsOfType<Text>().Where(t => t.enabled).Select(t => t.text)
            .Concat(Object.FindObjectsOfType<TMP_Text>().Where(t => t.enabled).Select(t => t.text))
            .Where(t => t.Trim() != "").ToList();
}
