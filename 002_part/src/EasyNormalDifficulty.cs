/*
 * At Awake, keeps this object active only when its normalDifficulty flag matches the saved level
 * difficulty. A stored "normal" means normal, and any other value, or none, means easy. For
 * example, a flag of true with "easy" saved deactivates the object.
 */
using UnityEngine;

public class EasyNormalDifficulty : MonoBehaviour
{
    public bool normalDifficulty;
    bool normalDifficultyLevel;

	private void Awake()
	{
        if (PlayerPrefs.GetString("LevelDifficulty") == "normal")
        {
            normalDifficultyLevel = true;
        }

        if (normalDifficultyLevel && normalDifficulty)
        {
            gameObject.SetActive(true);
            return;
        }

        if (!normalDifficultyLevel && !normalDifficulty)
        {
            gameObject.SetActive(true);
            return;
        }

        gameObject.SetActive(false);
    }
}
