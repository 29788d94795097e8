/*
 * Collectible identified by the whatIsIt string ("Coin", "Match" or "Heart"). When a Player or
 * RemotePlayer touches it, it disables its collider once, updates GameControler counters, plays
 * the pickup animation except for hearts, and passes itself to ScoreCollector.CollectBonus.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BonusScript : MonoBehaviour
{
    ScoreCollector scoreCollectorScript;
    public string whatIsIt;
    private Animator anim;

    private void Start()
    {
        GetComponent<BoxCollider2D>().isTrigger = true;
        anim = GetComponent<Animator>();

        // On harder difficulty, coins are hidden in every scene except "Win".
        if(GameControler.Instance.difficulty == GameControler.Difficulty.harder){
            if(SceneManager.GetActiveScene().name != "Win"){
                if(whatIsIt == "Coin"){
                    gameObject.SetActive(false);
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "RemotePlayer")
        {
            GetComponent<BoxCollider2D>().enabled = false;
            PickUpBonus();
        }
    }

    public void PickUpBonus()
    {
        // Values other than "Coin" and "Match" add nothing here.
        switch (whatIsIt) {
            case "Coin":
                GameControler.Instance.AddGreenBean();
                break;
            case "Match":
                GameControler.Instance.AddMatch();
                break;
        }

        if (whatIsIt != "Heart")
        {
            anim.SetTrigger("PickUp");
        }

        // Emotions go to the single-player PlayerAbilities singleton even when a RemotePlayer
        // collects the bonus.
        PlayerAbilities.Instance.CollectBonusEmotions();
        StartCoroutine(ScoreCollector.Instance.CollectBonus(gameObject));
    }

    public void Shrink()
    {
        if (whatIsIt != "Heart")
        {
            anim.SetTrigger("Shrink");
        }
    }

    public void TurnOffAnimator() {
        anim.enabled = false;
    }
}
