using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Helpers that make the scene's objects in code, as the editor would from its scene file, with
/// blank placeholder art: positions are world pixels (origin at the screen's centre).
/// </summary>
public static class Build
{
    /// <summary>An object under a parent, at a world position.</summary>
    public static GameObject Node(string name, Transform parent, float x, float y, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>A UI object (its transform a RectTransform) with these components.</summary>
    public static GameObject UI(string name, Transform parent, float x, float y, params Type[] components)
    {
        Type[] all = new Type[components.Length + 1];
        all[0] = typeof(RectTransform);
        components.CopyTo(all, 1);
        return Node(name, parent, x, y, all);
    }

    public static GameObject Image(string name, Transform parent, float x, float y, float alpha = 1f, params Type[] components)
    {
        GameObject go = UI(name, parent, x, y, components);
        go.AddComponent<Image>().color = new Color(1, 1, 1, alpha);
        return go;
    }

    public static Text Label(string name, Transform parent, float x, float y, string text)
    {
        Text label = UI(name, parent, x, y).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>A button with an image and a child "Text" label; more components as asked.</summary>
    public static GameObject Button(string name, Transform parent, float x, float y, string label, params Type[] components)
    {
        GameObject go = Image(name, parent, x, y, 1f, components);
        go.AddComponent<Button>();
        if (label != null) Label("Text", go.transform, x, y, label);
        return go;
    }

    /// <summary>Sets a field the Inspector sets, private ones included.</summary>
    public static void Set(object target, string field, object value)
    {
        FieldInfo f = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (f == null) throw new MissingFieldException(target.GetType().Name, field);
        f.SetValue(target, value);
    }

    /// <summary>A particle system child with its renderer, as the effect classes look them up.</summary>
    public static GameObject Particles(string name, Transform parent)
    {
        GameObject go = Node(name, parent, parent.position.x, parent.position.y, typeof(ParticleSystem), typeof(Renderer));
        return go;
    }
}
