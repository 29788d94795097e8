/*
 * Shows a string on a child Text and remembers it, so ShowOldText can put the last ShowText value
 * back after the label has been overwritten.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControllerButton : MonoBehaviour
{
	[HideInInspector] public string text;
	Text buttonText;

	void OnEnable()
	{
		buttonText = GetComponentInChildren<Text>();
	}

	public void ShowText(string _text)
	{
		text = _text;
		buttonText.text = _text;
	}

	public void ShowOldText()
	{
		buttonText.text = text;
	}
}
