using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Puts the chosen doodler's skin (PlayerPrefs "CurrentSkin", a prefab name from bodies) on the
/// player as its "Skin" child; with no choice saved the player keeps the skin it has.
/// </summary>
public class LoadSkin : MonoBehaviour
{
    public static LoadSkin Instance { get { return instance; } }
    static LoadSkin instance = null;

    // skin prefabs, in the same order as DoodlersController.doodler
    public GameObject[] bodies;

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this);

        // sceneLoaded runs before Start, so PlayerAbilities finds the new "Skin".
        SceneManager.sceneLoaded += (scene, mode) => LoadSkinInMenu();
    }

    /// <summary>
    /// Shows the current skin on the scene's player.
    /// </summary>
    public void LoadSkinInMenu()
    {
        GameObject player = GameObject.FindWithTag("Player");
        if (player)
        {
            AttachSkinToPlayer(player);
        }
    }

    public void AttachSkinToPlayer(GameObject player)
    {
        string currentSkin = PlayerPrefs.GetString("CurrentSkin");
        foreach (GameObject body in bodies)
        {
            if (body.name == currentSkin)
            {
                Transform oldSkin = player.transform.Find("Skin");
                if (oldSkin)
                {
                    // renamed, since Destroy only takes effect at the end of the frame
                    oldSkin.name = "OldSkin";
                    Destroy(oldSkin.gameObject);
                }
                GameObject skin = Instantiate(body, player.transform);
                skin.name = "Skin";
                return;
            }
        }
    }
}
