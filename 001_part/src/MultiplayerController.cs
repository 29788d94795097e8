using UnityEngine;

/// <summary>
/// Present only in multiplayer levels, so a null Instance means a single-player level.
/// </summary>
public class MultiplayerController : MonoBehaviour {

	public static MultiplayerController Instance;

	void Awake(){
		Instance = this;
	}
}
