/*
 * Keeps the coin score for a level and moves collected bonuses into the HUD. Start restores the
 * score saved at a checkpoint when the level restarts from one, counts the coins and swaps a
 * random few for matches. The add methods raise the score and refresh the counter text. The save
 * methods write results to PlayerPrefs, and a win also loads the win scene after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

//Attached script to Colliders of the bonuses

public class ScoreCollector_net : MonoBehaviour
{

    private GameObject boxBonusGUI;
    private GameObject loose;
    

    private BoostersController_net boosterController;

    private string difficulty;
    private int coinsCollected;
    private int allCoinsOnLevel;
    public int boxBonusPrice = 1;
    public int bigBoxBonusPrice = 10;

    public int spawnMatchChance = 7;    //percent value!  
    private float smoothTime = 0.15f;

    private GameObject[] coins;
    private Transform collectCoinsPoint;
    private Transform collectStarsPoint;

    void Awake()
    {
        boosterController = GameObject.Find("BoosterController").GetComponent<BoostersController_net>();

        boxBonusGUI = GameObject.Find("Canvas/BonusPanel/BoxBonus");
        loose = GameObject.Find("LooseGui");

    }

    void Start()
    {

        collectCoinsPoint = GameObject.FindGameObjectWithTag("MainCamera").transform.GetChild(0).Find("Coin");
        collectStarsPoint = GameObject.FindGameObjectWithTag("MainCamera").transform.GetChild(0).Find("Star");

        difficulty = PlayerPrefs.GetString("LevelDifficulty");
        // Counted before MatchesPlacement runs, so coins later replaced by matches are still
        // included in the total.
        allCoinsOnLevel = GameObject.FindGameObjectsWithTag("BoxBonus").Length;

        // loading points collected at last checkpoint
        if (PlayerPrefs.GetInt("startFromCheckpoint") == 0)
        {
            // A zero flag means a fresh start: coinsCollected keeps its default of 0 and only the
            // text is reset.
            boxBonusGUI.gameObject.GetComponent<Text>().text = "0";
        }
        else
        {
            boxBonusGUI.gameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("boxBonusCollectedCheckpoint").ToString();
            coinsCollected = PlayerPrefs.GetInt("boxBonusCollectedCheckpoint");
        }

        MatchesPlacement();

    }

    /// <summary>
    /// Writes the key that Start reads back when startFromCheckpoint is non-zero.
    /// </summary>
    public void SavePointsOnCheckpoint()
    {
        PlayerPrefs.SetInt("boxBonusCollectedCheckpoint", coinsCollected);

    }

    public void AddBoxBonus()
    {
        coinsCollected += boxBonusPrice;
        boxBonusGUI.gameObject.GetComponent<Text>().text = coinsCollected.ToString();
    }

    public void AddBigBoxBonus()
    {
        // With the default prices, one small and one big coin give 1 + 10 = 11.
        coinsCollected += bigBoxBonusPrice;
        boxBonusGUI.gameObject.GetComponent<Text>().text = coinsCollected.ToString();
    }

    public void AddMatch()
    {

        boosterController.AddPower();

    }

    public void SeveResultsAndWin()
    {
        PlayerPrefs.SetInt("boxBonusCollected", coinsCollected);
        PlayerPrefs.SetInt("allBonusOnLevel", allCoinsOnLevel);
        // Application.loadedLevel gives the build index of the current scene.
        PlayerPrefs.SetInt("levelIndex", Application.loadedLevel);
        Debug.Log(PlayerPrefs.GetInt("levelIndex"));
        StartCoroutine("WaitAndLoadWinLevel");

    }

    public void SeveResultsAndLoose()
    {


        int startFromCheckpoint = PlayerPrefs.GetInt("startFromCheckpoint");

        // Any difficulty other than these two exact strings saves nothing and starts no coroutine.
        switch (difficulty)
        {
            case "hard":
                PlayerPrefs.SetInt("boxBonusCollected", coinsCollected);

                StartCoroutine("WaitAndLoadLoosePanelNormal");

                break;
            case "easy":
				
                // Each case writes back the value it just read, so the stored checkpoint ends up
                // unchanged in every case.
                switch (startFromCheckpoint) 
                {
				 case 0:
					PlayerPrefs.SetInt ("startFromCheckpoint", 0);
					break;
				 case 1:
					PlayerPrefs.SetInt ("startFromCheckpoint", 1);
					break;
				 case 2:
					PlayerPrefs.SetInt ("startFromCheckpoint", 2);
					break;
				 case 3:
					PlayerPrefs.SetInt ("startFromCheckpoint", 3);
					break;
                }
                StartCoroutine("WaitAndLoadLoosePanelEasy");

                break;
        }
    }

    IEnumerator WaitAndLoadWinLevel()
    {
        yield return new WaitForSeconds(3);
		// After the three-second wait one more frame passes before the scene loads.
		yield return null;

        SceneManager.LoadScene("win");
		
    }

    IEnumerator WaitAndLoadLoosePanelEasy()
    {

        yield return new WaitForSeconds(0.5f);
        // Applied half a second after the loss, so easy mode leaves boxBonusCollected at 0.
        PlayerPrefs.SetInt("boxBonusCollected", 0);

    }

    IEnumerator WaitAndLoadLoosePanelNormal()
    {

        yield return new WaitForSeconds(0.5f);


    }

    //this function replaces randomly chosen coins with matches, up to matches_placed_limit

    void MatchesPlacement()
    {
        coins = GameObject.FindGameObjectsWithTag("BoxBonus");
        // Limit is 10% rounded down, 25 coins gives 2.
        int matches_placed_limit = (int)(coins.Length * 0.1f);


        int matches_placed = 0;

        foreach (var coin in coins)
        {


            bool replecableCoin = coin.GetComponent<ReplaceMatch>().replecable;
            // Reaching the limit stops the scan; coins that are not replaceable are skipped.
            if (matches_placed >= matches_placed_limit)
                return;
            if (replecableCoin == true)
            {
                // The integer range is 0 to 99, so with spawnMatchChance 7 exactly 7 of the 100
                // values place a match.
                int drawnNumber = Random.Range(0, 100);
                if (drawnNumber < spawnMatchChance)
                {
                    ReplaceCoinByMatch(coin);
                    matches_placed++;
                }
            }
        }
    }


    void ReplaceCoinByMatch(GameObject coinToReplace)
    {
        // The transform is used after Destroy; Destroy takes effect at the end of the frame, so
        // its position is still valid for Instantiate.
        Transform replacedCoinTransform = coinToReplace.transform;
        //Instantiate new match in place of a box
        GameObject matchToSpawn = (GameObject)Resources.Load("Match", typeof(GameObject));
        Destroy(coinToReplace);

        Instantiate(matchToSpawn, replacedCoinTransform.position, Quaternion.identity);
    }

    /// <summary>
    /// Run as a coroutine: glides the bonus toward the HUD point for its kind for about one second,
    /// then plays its sound, hides its sprite and deactivates it.
    /// </summary>
    public IEnumerator CollectBonus (GameObject bonus) {
		
		//get respective target
		Transform target;
		// Coins of both sizes go to the coin point; every other tag goes to the star point.
		if (bonus.tag == "BigBoxBonus" || bonus.tag == "BoxBonus") {
			target = collectCoinsPoint;
		} else {
			target = collectStarsPoint;
		}

		//Perform Animation
		bonus.GetComponentInChildren<Animation>().enabled = false;
		float timer = 0;
		// SmoothDamp velocities, kept per bonus.
		float velocityX = 0;
		float velocityY = 0;
		// timer grows by each frame's deltaTime after the move, so the glide stops after about one
		// second, whether or not the bonus has reached the target.
		while (timer < 1) {
			float newPositionX = Mathf.SmoothDamp (bonus.transform.position.x, target.transform.position.x, ref velocityX, smoothTime);
			float newPositionY = Mathf.SmoothDamp (bonus.transform.position.y, target.transform.position.y, ref velocityY, smoothTime);
			bonus.transform.position = new Vector3 (newPositionX, newPositionY, bonus.transform.position.z);
			yield return null;
			timer += Time.deltaTime;

		}

		//Play sound and disable SpriteRendered. Particle system stop automaticaly because parent.
		switch (bonus.tag){
		// BoxBonus and Bonus find their sound and sprite in children, while BigBoxBonus finds them
		// on the object itself; any other tag plays nothing but is still deactivated below.
		case("BoxBonus"):
			bonus.GetComponentInChildren<CoinSound>().PlayAddCoin();
			bonus.GetComponentInChildren<SpriteRenderer>().enabled = false;
			break;
		case("BigBoxBonus"):
			bonus.GetComponent<CoinSound>().PlayAddCoin();
			bonus.GetComponent<SpriteRenderer>().enabled = false;
			break;
		case("Bonus"):
			bonus.GetComponentInChildren<StarSound>().PlayAddStar();
			bonus.GetComponentInChildren<SpriteRenderer>().enabled = false;
			break;

		}

		bonus.SetActive (false);

	}


}
