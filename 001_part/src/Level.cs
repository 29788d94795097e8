using UnityEngine;

/// <summary>
/// One level on the level map. Clicks reach it through its BoxCollider2D (mouse) or its Button's
/// onClick (pad), which calls OnClick.
/// </summary>
public class Level : MonoBehaviour {

	public int levelNumber;
	[HideInInspector]
	public bool unlocked;
	[HideInInspector]
	public int levelHighscore;
	public GameObject levelLock;

	public void SetUpLevel(){
		unlocked = Saver.Instance.levels[levelNumber].unlocked;
		levelHighscore = Saver.Instance.levels[levelNumber].highscore;
		levelLock.SetActive(!unlocked);
	}

	// Like TutorialLevelSelect, a mouse click counts only with a visible cursor.
	void OnMouseDown(){
		if (Cursor.visible)
			OnClick();
	}

	/// <summary>
	/// On a new game the tutorial comes first, so the difficulty panel is skipped and easy is forced.
	/// </summary>
	public void OnClick(){
		if (!unlocked || !LevelController.Instance.levelsInteractable)
			return;
		LevelController.Instance.levelToLoad = levelNumber;
		if (GameControler.Instance.tutorial)
			LevelController.Instance.StartLevelNoDifficultyMenu();
		else
			LevelController.Instance.ChooseLevelDifficulty();
	}
}
