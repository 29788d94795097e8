using UnityEngine;

/// <summary>
/// Texts of the character room's button, for a character owned or to buy.
/// </summary>
public class DoodlersButton : MonoBehaviour {

	public string chooseString;
	public string buyString;
}
