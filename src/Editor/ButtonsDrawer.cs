using UnityEngine;
using UnityEditor;

/// <summary>
/// Draws one button per label of a [Buttons] field; a click calls the named parameterless method
/// on every selected target.
/// </summary>
[CustomPropertyDrawer(typeof(ButtonsAttribute))]
public class ButtonsDrawer : PropertyDrawer {

	public override void OnGUI(Rect position, SerializedProperty property, GUIContent label)
	{
		var buttons = ((ButtonsAttribute)attribute).buttons;
		float width = position.width / (buttons.Length / 2);
		for (int i = 0; i < buttons.Length; i += 2) {
			var rect = new Rect(position.x + width * (i / 2), position.y, width, position.height);
			if (!GUI.Button(rect, buttons[i]))
				continue;
			foreach (var target in property.serializedObject.targetObjects)
				target.GetType().GetMethod(buttons[i + 1], System.Type.EmptyTypes).Invoke(target, null);
		}
	}
}
