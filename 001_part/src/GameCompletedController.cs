using UnityEngine;
using UnityEngine.SceneManagement;

public class GameCompletedController : MonoBehaviour
{
    public Animator monster;
    // Start is called before the first frame update
    void Start()
    {
        Music.Instance.PlayMusic("completeGame");
    }

    public void Party()
    {
        monster.SetTrigger("Party");
    }

    public void End()
    {
        // Goes back to the menu straight away, with no fade or delay.
        SceneManager.LoadScene("MainMenu");
    }
}
