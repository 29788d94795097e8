using UnityEngine;

/// <summary>
/// Marks whether a match or coin may be hidden or swapped when a level places its matches.
/// </summary>
public class ReplaceMatch : MonoBehaviour {

	public bool replecable = true;
}
