using UnityEngine;

/// <summary>
/// Draws inspector buttons from pairs of label and method name, e.g. ("Play", "Play").
/// </summary>
public class ButtonsAttribute : PropertyAttribute {

	public readonly string[] buttons;

	public ButtonsAttribute(params string[] buttons)
	{
		this.buttons = buttons;
	}
}
