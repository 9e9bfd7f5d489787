/*
 * Builds the scene in code: Go creates and parents objects, Text, Label, Image and Button add UI
 * components on new child objects, and Set writes a named field by reflection.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// What the scene files and the inspector give the game in Unity: objects, components and serialized fields.
/// </summary>
public static class SceneKit
{
    private const BindingFlags FIELDS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public static T Set<T>(T obj, string field, object value)
    {
        // Walks from the runtime type up through its base types with DeclaredOnly, so private
        // fields declared in a base class are found as well. The most derived declaration wins; a
        // name found nowhere throws MissingFieldException.
        for (Type type = obj.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo info = type.GetField(field, FIELDS | BindingFlags.DeclaredOnly);
            if (info != null)
            {
                info.SetValue(obj, value);
                return obj;
            }
        }
        throw new MissingFieldException(obj.GetType().Name, field);
    }

    public static GameObject Go(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            // Passing false keeps the new object's local position, rotation and scale rather than
            // its world ones.
            go.transform.SetParent(parent, false);
        }
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(GameObject go) where T : Component
    {
        return go.AddComponent<T>();
    }

    public static Text Text(string name, Transform parent, string text = "")
    {
        Text label = Go(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// A text that LocalizedText fills with the value of its key.
    /// </summary>
    public static Text Label(string name, Transform parent, string key)
    {
        Text text = Text(name, parent);
        text.gameObject.AddComponent<LocalizedText>().key = key;
        return text;
    }

    public static Image Image(string name, Transform parent)
    {
        return Go(name, parent).AddComponent<Image>();
    }

    public static Button Button(string name, Transform parent, UnityAction onClick = null)
    {
        GameObject go = Go(name, parent);
        // Every button gets an Image on the same object before its Button component; the listener
        // is added only when onClick is given.
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }
}
