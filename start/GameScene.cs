// The game's scene, built by the host as the editor would have saved it: the game's classes on
// GameObjects, their references set, their buttons wired to the handlers they call. Art and UI
// that no job reads are blank placeholders. References that the parts below leave unset are
// filled by AutoWire: the one scene controller of the field's type, or else a placeholder child
// object named after the field.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public partial class GameScene
{
    readonly Dictionary<Type, Component> controllers = new Dictionary<Type, Component>();
    readonly List<Component> wired = new List<Component>();
    Transform canvas;
    Transform prefabs;

    public void Build()
    {
        canvas = Ui("Canvas", null).transform;
        canvas.gameObject.AddComponent<Canvas>();
        // Prefabs sit under an inactive holder: they are copied, never run.
        prefabs = Ui("Prefabs", null, false).transform;
        BuildMenu();
        BuildDesk();
        BuildDeskPages();
        BuildCourtroom();
        // The pause menu shields the game's canvases from the pointer, not its own pages.
        main.canvasGroups = new Component[] { main.InstallController.transform, osScreen, Registered<OSAssistantUIController>(), Registered<NotificationManagerNew>(),
            Registered<ContactsLevelUpUIController>(), Registered<CourtroomController>(), Registered<CaseResultPageUIController>() }
            .Select(part => part.gameObject.AddComponent<CanvasGroup>()).ToArray();
        foreach (var component in wired.ToList())
            AutoWire(component);
    }

    /// <summary>An object with a RectTransform, as every object on a canvas has.</summary>
    public static GameObject Ui(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>A component on a new object; AutoWire fills the references that Build leaves unset.</summary>
    public T Add<T>(string name, Transform parent, bool active = true) where T : Component
    {
        return Wire(Ui(name, parent, active).AddComponent<T>());
    }

    /// <summary>The scene's one component of its type: the fields of that type point at it.</summary>
    public T Controller<T>(string name, Transform parent, bool active = true) where T : Component
    {
        var component = Add<T>(name, parent, active);
        controllers[typeof(T)] = component;
        return component;
    }

    /// <summary>A component added to an object already built; AutoWire fills its references.</summary>
    T Wire<T>(T component) where T : Component
    {
        wired.Add(component);
        return component;
    }

    /// <summary>A component on the object of another, registered as the scene's one of its type.</summary>
    T Part<T>(Component owner) where T : Component
    {
        var component = Wire(owner.gameObject.AddComponent<T>());
        controllers[typeof(T)] = component;
        return component;
    }

    /// <summary>Blank placeholder art.</summary>
    static Sprite[] Sprites(int count) =>
        Enumerable.Range(0, count).Select(i => Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero, 100)).ToArray();

    public static Text Label(string name, Transform parent, string text = "")
    {
        var label = Ui(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>A button whose click calls the given method, as a listener saved in the scene.</summary>
    public static Button Button(string name, Transform parent, UnityAction onClick = null, string text = null)
    {
        var button = Ui(name, parent).AddComponent<Button>();
        var hover = button.gameObject.AddComponent<HoverTween>();
        hover.original = hover.hoverColor = Color.white;
        hover.effectedImages = button.gameObject.AddComponent<Image>();
        if (onClick != null) UnityEventTools.AddPersistentListener(button.onClick, onClick);
        if (text != null) hover.effectedText = Label("Text", button.transform, text);
        return button;
    }

    public static Button Button<T>(string name, Transform parent, UnityAction<T> onClick, T argument, string text = null)
    {
        var button = Button(name, parent, null, text);
        switch (argument)
        {
            case int i: UnityEventTools.AddIntPersistentListener(button.onClick, (UnityAction<int>)(object)onClick, i); break;
            case string s: UnityEventTools.AddStringPersistentListener(button.onClick, (UnityAction<string>)(object)onClick, s); break;
            case bool b: UnityEventTools.AddBoolPersistentListener(button.onClick, (UnityAction<bool>)(object)onClick, b); break;
        }
        return button;
    }

    /// <summary>Fills each unset reference of the component, depth first into new project components.</summary>
    void AutoWire(Component component, int depth = 0)
    {
        for (var type = component.GetType(); type != null && type.Assembly != typeof(Object).Assembly; type = type.BaseType)
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!(field.IsPublic || field.IsDefined(typeof(SerializeField))) || field.IsDefined(typeof(NonSerializedAttribute))) continue;
                if (!typeof(Object).IsAssignableFrom(field.FieldType) || field.GetValue(component) as Object != null) continue;
                field.SetValue(component, Placeholder(field.FieldType, field.Name, component.transform, depth));
            }
    }

    Object Placeholder(Type type, string name, Transform parent, int depth)
    {
        if (controllers.TryGetValue(type, out var controller)) return controller;
        if (type == typeof(GameObject)) return Ui(name, parent);
        if (type == typeof(Transform) || type == typeof(RectTransform)) return Ui(name, parent).transform;
        if (type == typeof(Sprite)) return Sprites(1)[0];
        if (type == typeof(AudioClip)) return AudioClip.Create(name, 44100, 1, 44100, false);
        if (type == typeof(Material)) return new Material(Shader.Find("UI/Default"));
        if (type == typeof(TMP_Text)) type = typeof(TextMeshProUGUI);
        if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
        var component = Ui(name, parent).AddComponent(type);
        if (type.Assembly == typeof(MainController).Assembly && depth < 1) AutoWire(component, depth + 1);
        return component;
    }
}
