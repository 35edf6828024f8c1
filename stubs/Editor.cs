// Stand-in for the game engine's editor, which can't be had here: the inspector host, property
// drawers and the GUI calls they make. The host draws a component's public fields, each through
// the drawer registered for its attribute, and can click a button by its label.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityEngine
{
    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public class GUIContent
    {
        public string text;

        public GUIContent(string text) { this.text = text; }
    }

    public static class GUI
    {
        public static bool enabled = true;

        /// <summary>Draws the button; true when the host clicks this label.</summary>
        public static bool Button(Rect position, string text)
        {
            UnityEditor.Inspector.lines.Add("[" + text + "]");
            return text == UnityEditor.Inspector.click;
        }
    }
}

namespace UnityEditor
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CustomPropertyDrawer : Attribute
    {
        public readonly Type type;

        public CustomPropertyDrawer(Type type) { this.type = type; }
    }

    public abstract class PropertyDrawer
    {
        public PropertyAttribute attribute { get; internal set; }

        public abstract void OnGUI(Rect position, SerializedProperty property, GUIContent label);
    }

    public class SerializedObject
    {
        public UnityEngine.Object[] targetObjects { get; internal set; }
    }

    public class SerializedProperty
    {
        internal FieldInfo field;

        public SerializedObject serializedObject { get; internal set; }
    }

    public static class EditorGUI
    {
        /// <summary>Draws "label: value", marked read-only while GUI.enabled is off.</summary>
        public static bool PropertyField(Rect position, SerializedProperty property, GUIContent label)
        {
            var value = property.field.GetValue(property.serializedObject.targetObjects[0]);
            Inspector.lines.Add(label.text + ": " + value + (GUI.enabled ? string.Empty : " (read-only)"));
            return false;
        }
    }

    /// <summary>The inspector host: draws the first target's fields for all the selected targets
    /// and returns the lines drawn; a button whose label is click is clicked.</summary>
    public static class Inspector
    {
        internal static List<string> lines = new List<string>();
        internal static string click;

        public static List<string> Draw(string click, params UnityEngine.Object[] targets)
        {
            lines = new List<string>();
            Inspector.click = click;
            var selection = new SerializedObject { targetObjects = targets };
            foreach (var field in targets[0].GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var property = new SerializedProperty { serializedObject = selection, field = field };
                var position = new Rect(0, lines.Count * 18, 300, 16);
                var label = new GUIContent(field.Name);
                var drawer = DrawerFor(field);
                if (drawer == null)
                    EditorGUI.PropertyField(position, property, label);
                else
                    drawer.OnGUI(position, property, label);
            }
            return lines;
        }

        static PropertyDrawer DrawerFor(FieldInfo field)
        {
            foreach (var attribute in field.GetCustomAttributes<PropertyAttribute>())
            {
                var type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                    .FirstOrDefault(t => t.IsSubclassOf(typeof(PropertyDrawer)) && t.GetCustomAttribute<CustomPropertyDrawer>()?.type == attribute.GetType());
                if (type != null)
                {
                    var drawer = (PropertyDrawer)Activator.CreateInstance(type);
                    drawer.attribute = attribute;
                    return drawer;
                }
            }
            return null;
        }
    }
}
