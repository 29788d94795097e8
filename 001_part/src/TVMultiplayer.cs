using UnityEngine;

/// <summary>
/// The multiplayer menu's TV, showing the level last chosen on the level selection wall.
/// </summary>
public class TVMultiplayer : MonoBehaviour {

	public static TVMultiplayer Instance;

	// Indexed by level number.
	public Sprite[] levelSprites;
	public SpriteRenderer screen;
	[HideInInspector]
	public int textureToShow;

	void Awake(){
		Instance = this;
	}

	public void ShowOnTV(){
		screen.sprite = levelSprites[textureToShow];
	}
}
