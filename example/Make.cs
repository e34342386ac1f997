// The editor's part: makes objects and components and sets their serialized fields, as a scene
// or prefab file would.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Make
{
    /// <summary>
    /// Public and private instance members, so private serialized fields such as _speed can be set.
    /// </summary>
    private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            // worldPositionStays false keeps the new object's local position at zero under the
            // parent.
            go.transform.SetParent(parent.transform, false);
        }
        go.SetActive(active);
        return go;
    }

    public static GameObject Obj(string name, GameObject parent, Vector3 position)
    {
        GameObject go = Obj(name, parent);
        // The position is set in world space after parenting, so under a moved parent the local
        // position differs from the given one.
        go.transform.position = position;
        return go;
    }

    /// <summary>
    /// Adds a component and sets fields given as name and value pairs.
    /// </summary>
    public static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        T c = go.AddComponent<T>();
        Set(c, fields);
        return c;
    }

    public static void Set(object target, params object[] fields)
    {
        // Names sit at even indices and values at the following odd ones; a name that is not a
        // string fails the cast, and a value of the wrong type makes SetValue throw.
        for (int i = 0; i < fields.Length; i += 2)
        {
            FieldInfo f = Field(target.GetType(), (string)fields[i]);
            f.SetValue(target, fields[i + 1]);
        }
    }

    public static object Get(object target, string field)
    {
        return Field(target.GetType(), field).GetValue(target);
    }

    private static FieldInfo Field(Type type, string name)
    {
        // The walk goes up through base types because GetField does not return private fields
        // declared in a base class; the most-derived match wins.
        for (Type t = type; t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, Fields | BindingFlags.DeclaredOnly);
            if (f != null)
            {
                return f;
            }
        }
        throw new ArgumentException(type.Name + " has no field " + name);
    }

    /// <summary>
    /// Calls a method of any access, as the editor calls OnValidate or a context menu item.
    /// </summary>
    public static object Call(object target, string method, params object[] args)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            // Parameter types come from the arguments' runtime types and must match exactly; a
            // null argument makes Type.GetTypeArray throw.
            MethodInfo m = t.GetMethod(method, Fields | BindingFlags.DeclaredOnly, null, Type.GetTypeArray(args), null);
            if (m != null)
            {
                return m.Invoke(target, args);
            }
        }
        throw new ArgumentException(target.GetType().Name + " has no method " + method);
    }

    public static Text Text(string name, GameObject parent, string text = "")
    {
        return Add<Text>(Obj(name, parent), "text", text);
    }

    /// <summary>
    /// A text with English and Spanish contents.
    /// </summary>
    public static TextUI Label(string name, GameObject parent, string english, string spanish)
    {
        Text text = Text(name, parent);
        // The text starts at size 24 within a range of 10 to 40.
        return Add<TextUI>(text.gameObject, "textComponent", text, "englishContent", english, "spanishContent", spanish, "fontSize", 24, "minFontSize", 10, "maxFontSize", 40);
    }

    public static Image Image(string name, GameObject parent, bool active = true)
    {
        return Obj(name, parent, active).AddComponent<Image>();
    }

    public static ButtonUI Button(string name, GameObject parent, string english = null, string spanish = null)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<RectTransform>();
        // The background Image sits on the button object, which Show skips, so it lists the button
        // rather than a fill.
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        Image icon = Image(name + "Icon", go);
        // The icon starts disabled, so Show does not list it as a fill.
        icon.enabled = false;
        // Buttons made without English text, such as the control mode buttons, get no label.
        if (english != null)
        {
            Label(name + "Label", go, english, spanish);
        }
        return Add<ButtonUI>(go, "buttonComponent", button, "icon", icon, "clip", Assets.click);
    }

    public static Slider Slider(string name, GameObject parent)
    {
        return Obj(name, parent).AddComponent<Slider>();
    }

    public static CanvasGroup Group(GameObject go, float alpha)
    {
        CanvasGroup group = go.AddComponent<CanvasGroup>();
        group.alpha = alpha;
        return group;
    }

    /// <summary>
    /// A bar: the front fill on the object itself, the back fill and the text as children.
    /// </summary>
    public static StatsUI Bar(string name, GameObject parent)
    {
        GameObject go = Obj(name, parent);
        Image front = go.AddComponent<Image>();
        Image back = Image(name + "Back", go);
        Text text = Text(name + "Text", go);
        // The front fill is the bar's own Image and the back fill a child; both slider mode and
        // value text are on.
        return Add<StatsUI>(go, "_useSliders", true, "_speed", 1f, "_frontBar", front, "_backBar", back,
            "_useValueText", true, "_useUniValue", true, "_valueText", text);
    }

    public static MeshRenderer Renderer(GameObject go, params Material[] materials)
    {
        MeshRenderer r = go.AddComponent<MeshRenderer>();
        // Each asset material is shared by every object that uses it; the player passes three.
        r.sharedMaterials = materials;
        return r;
    }
}
