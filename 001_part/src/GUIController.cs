/*
 * Runs the end-of-level summary. Start reads the collected and total bean counts, either from the
 * inspector test fields or from GameControler.Instance, hides every result widget and then calls
 * CountPoints. CountPoints turns the collected share into one to three stars and starts
 * AnimationsAndDisplay. That coroutine reveals each star with its sounds and multiplies the count
 * by a per-star factor, which is larger when normalDifficulty is set. It then shows the total,
 * passes it to PointsAndStarsCotroller.AddPoints and reveals the menu, replay and next buttons,
 * using star3.enabled as its record of a three-star result.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GUIController : MonoBehaviour {

    //BoxBonusCount
    int coinsCollected;
    /// <summary>
    /// Total beans in the level, used as the divisor for the star ratio. coinsCollected, above, is
    /// multiplied in place by the coroutine, so after the animation it holds the final score rather
    /// than the raw count.
    /// </summary>
    int allCoinsOnLevel;
    public GameObject pointsAndStarsCotroller;
    PointsAndStarsCotroller pointsAndStarsCotrollerScript;

    public Text boxBonusSummaryGUI;
    public Text pointsSummaryGUI;
    /// <summary>
    /// Final score, copied from coinsCollected once the star factor has been applied.
    /// </summary>
    int pointsSummary;
    public Image star1;
    public Image star2;
    public Image star3;
    /// <summary>
    /// Empty star outlines come in an easy set and a normal set; Start hides whichever set does not
    /// match normalDifficulty.
    /// </summary>
    public Image star1EmptyEasy;
    public Image star2EmptyEasy;
    public Image star3EmptyEasy;
    public Image star1EmptyNormal;
    public Image star2EmptyNormal;
    public Image star3EmptyNormal;

    public Button nextButton;
    public Button replayButton;
    public Button menuButton;

    public GameObject arrow1;
    int loadedLevel;

    /// <summary>
    /// Set when the difficulty name is "hard" (or from normalDifficultyTest). When true, the
    /// factors for one, two and three stars are 2, 4 and 8; otherwise they are 1, 2 and 4.
    /// </summary>
    bool normalDifficulty;

    public GameObject flash;

    /// <summary>
    /// When on, Start takes counts, difficulty and level index from the four fields below instead
    /// of the game singletons, and SteamAchivements is not given the counts.
    /// </summary>
    public bool testMode;
    public int boxBonusCollectedTest;
    public int allCoinsOnLevelTest;
    public bool normalDifficultyTest;
    public int testLevelIndex;

    void Start () {
        Cursor.visible = true;
        if (testMode)
        {
            Debug.LogError("TEST!!!!");
            coinsCollected = boxBonusCollectedTest;
            allCoinsOnLevel = allCoinsOnLevelTest;
            normalDifficulty = normalDifficultyTest;
            loadedLevel = testLevelIndex;

        }
        else
        {
            coinsCollected = GameControler.Instance.allGreenBeansCollected;
            allCoinsOnLevel = GameControler.Instance.allGreenBeansInLevel;

            // The achievements object receives the counts only when an instance exists; the same
            // check guards CheckIfAchievementComplete at the end of the coroutine.
            if (SteamAchivements.Instance)
            {
                SteamAchivements.Instance.numberOfGreenBeansCollected = coinsCollected;
                SteamAchivements.Instance.numberOfGreenBeansInLevel = allCoinsOnLevel;
            }
            
            // Compares the difficulty as text, so only the exact name "hard" sets the flag and
            // every other value leaves it false.
            if (GameControler.Instance.difficulty.ToString() == "hard")
                normalDifficulty = true;
            else
                normalDifficulty = false;


        }

        arrow1.SetActive(false);
        flash.SetActive(false);
        if (!normalDifficulty)
        {

            Debug.Log("easy");
            star1EmptyNormal.gameObject.SetActive(false);
            star2EmptyNormal.gameObject.SetActive(false);
            star3EmptyNormal.gameObject.SetActive(false);
        }
        else
        {
            Debug.Log("hard");
            star1EmptyEasy.gameObject.SetActive(false);
            star2EmptyEasy.gameObject.SetActive(false);
            star3EmptyEasy.gameObject.SetActive(false);
        }
            

        // Cached here because the coroutine calls AddPoints on it once the total is known.
        pointsAndStarsCotrollerScript = pointsAndStarsCotroller.GetComponent<PointsAndStarsCotroller>();
        pointsSummaryGUI.text = string.Empty;

        // Stars start disabled and the coroutine enables them one by one; the final step reads
        // star3.enabled to tell whether the result had three stars.
        star1.enabled = star2.enabled = star3.enabled = false;
        // The three buttons stay hidden until the end of the coroutine, so nothing can be pressed
        // mid-animation.
        nextButton.gameObject.SetActive(false);
        replayButton.gameObject.SetActive(false);
        menuButton.gameObject.SetActive(false);

        if (Music.Instance != null)
        {
            // Starts a coroutine by name on the music object; skipped when no Music instance
            // exists.
            Music.Instance.StartCoroutine("VolumeDown");
        }

        // Runs last, because it reads the counts and difficulty set above.
        CountPoints();
    }

    /// <summary>
    /// Picks the star count from the collected share and starts the reveal. The count label is
    /// hidden here and shown by the coroutine half a second later.
    /// </summary>
    void CountPoints()
    {
        boxBonusSummaryGUI.gameObject.SetActive(false);

        if (coinsCollected == 0)
        {
            boxBonusSummaryGUI.text = "0";
        }
        else
        {
            boxBonusSummaryGUI.text = coinsCollected.ToString();
        }

        // Share of beans collected, e.g. 8 of 10 gives 0.8. If allCoinsOnLevel is 0, float
        // division gives NaN for 0 collected (no test passes, one star) or positive infinity
        // otherwise (three stars).
        float howManyStars = ((float)coinsCollected / (float)allCoinsOnLevel);
        print("gwiazdek w poziomie: " + allCoinsOnLevel);
        print("gwiazdek zebranych: " + coinsCollected);
        // One star is the minimum: any share below 0.5 keeps this value.
        int starsToAdd = 1;

        Debug.Log("howManyStars: " + howManyStars);

        // Two stars cover 0.5 up to but not including 0.81. 8 of 10 (0.8) lands here, while 9 of
        // 10 (0.9) passes the next test and gets three.
        if (howManyStars >= 0.5F && howManyStars < 0.81F)
        {
            starsToAdd = 2;
        }
        if (howManyStars >= 0.81F)
        {
            starsToAdd = 3;
        }


        StartCoroutine(AnimationsAndDisplay(starsToAdd)); //dodaje gwiazdki na sam koniec
    }

    /// <summary>
    /// Plays the reveal in timed steps: 0.5 s, the count with arrow and sound, 1 s, then 1.5 s per
    /// star, the total, 1 s, and the buttons 0.1 s apart. Each star needs an Animation with an
    /// "Add" clip and at least two AudioSources, since indices 0 and 1 are both played.
    /// </summary>
    IEnumerator AnimationsAndDisplay(int starsToAdd)
    {
        yield return new WaitForSeconds(0.5f);
        boxBonusSummaryGUI.gameObject.SetActive(true);
        boxBonusSummaryGUI.GetComponent<Animation>().Play("Add");
        arrow1.SetActive(true);
        arrow1.GetComponent<Animation>().Play("arrowBig");
        boxBonusSummaryGUI.GetComponent<AudioSource>().Play();

        yield return new WaitForSeconds(1);

        switch (starsToAdd)
        {
            // One star: under normalDifficulty the label shows the count with "x2" and the count
            // doubles. On easy the label keeps the raw count, and the score equals it.
            case 1:

                if (normalDifficulty)
                {
                    boxBonusSummaryGUI.text = coinsCollected + "x2";
                    // Multiplied after the label is set, so the label shows the count before the
                    // factor.
                    coinsCollected *= 2;
                }
                boxBonusSummaryGUI.GetComponent<Animation>().Play("Add");
                star1.enabled = true;
                star1.GetComponents<AudioSource>()[0].Play();
                star1.GetComponents<AudioSource>()[1].Play();
                star1.GetComponent<Animation>().Play("Add");
                yield return new WaitForSeconds(1.5f);
                break;
            // Two stars, e.g. 8 beans: normal shows "8x2" then "8x4" and ends at 32; easy shows
            // "8" then "8x2" and ends at 16.
            case 2:
                star1.enabled = true;
                star1.GetComponents<AudioSource>()[0].Play();
                star1.GetComponents<AudioSource>()[1].Play();
                star1.GetComponent<Animation>().Play("Add");
                if (normalDifficulty)
                {
                    boxBonusSummaryGUI.text = coinsCollected + "x2";
                    boxBonusSummaryGUI.GetComponent<Animation>().Play("Add");
                    yield return new WaitForSeconds(1.5f);
                    star2.enabled = true;
                    star2.GetComponents<AudioSource>()[0].Play();
                    star2.GetComponents<AudioSource>()[1].Play();
                    star2.GetComponent<Animation>().Play("Add");
                    boxBonusSummaryGUI.text = coinsCollected + "x4";
                    boxBonusSummaryGUI.GetComponent<Animation>().Play("Add");
                    yield return new WaitForSeconds(1.5f);
                    // The factor is applied once at the end, after both labels have shown the
                    // unmultiplied count.
                    coinsCollected *= 4;
                }
                else
                {
                    boxBonusSummaryGUI.text = coinsCollected.ToString();
                    boxBonusSummaryGUI.GetComponent<Animation>().Play("Add");
                    yield return new WaitForSeconds(1.5f);
                    star2.enabled = true;
                    star2.GetComponents<AudioSource>()[0].Play();
                    star2.GetComponents<AudioSource>()[1].Play();
                    star2.GetComponent<Animation>().Play("Add");
                    boxBonusSummaryGUI.text = coinsCollected + "x2";
                    boxBonusSummaryGUI.GetComponent<Animation>().Play("Add");
                    yield return new WaitForSeconds(1.5f);
                    coinsCollected *= 2;
                }

                
                break;
            // Three stars, e.g. 10 beans: normal steps through x2, x4 and x8 and ends at 80; easy
            // steps through plain, x2 and x4 and ends at 40.
            case 3:
                star1.enabled = true;
                star1.GetComponents<AudioSource>()[0].Play();
                star1.GetComponents<AudioSource>()[1].Play();
                star1.GetComponent<Animation>().Play("Add");
                if (normalDifficulty)
                {
                    boxBonusSummaryGUI.text = coinsCollected + "x2";
                    boxBonusSummaryGUI.GetComponent<Animation>().Play("Add");
                    yield return new WaitForSeconds(1.5f);
                    star2.enabled = true;
                    star2.GetComponents<AudioSource>()[0].Play();
                    star2.GetComponents<AudioSource>()[1].Play();
                    star2.GetComponent<Animation>().Play("Add");
                    boxBonusSummaryGUI.text = coinsCollected + "x4";
                    boxBonusSummaryGUI.GetComponent<Animation>().Play("Add");
                    yield return new WaitForSeconds(1.5f);
                    star3.enabled = true;
                    star3.GetComponents<AudioSource>()[0].Play();
                    star3.GetComponents<AudioSource>()[1].Play();
                    star3.GetComponent<Animation>().Play("Add");
                    boxBonusSummaryGUI.text = coinsCollected + "x8";
                    boxBonusSummaryGUI.GetComponent<Animation>().Play("Add");
                    yield return new WaitForSeconds(1.5f);
                    coinsCollected *= 8;
                }
                else
                {
                    boxBonusSummaryGUI.text = coinsCollected.ToString();
                    boxBonusSummaryGUI.GetComponent<Animation>().Play("Add");
                    yield return new WaitForSeconds(1.5f);
                    star2.enabled = true;
                    star2.GetComponents<AudioSource>()[0].Play();
                    star2.GetComponents<AudioSource>()[1].Play();
                    star2.GetComponent<Animation>().Play("Add");
                    boxBonusSummaryGUI.text = coinsCollected + "x2";
                    boxBonusSummaryGUI.GetComponent<Animation>().Play("Add");
                    yield return new WaitForSeconds(1.5f);
                    star3.enabled = true;
                    star3.GetComponents<AudioSource>()[0].Play();
                    star3.GetComponents<AudioSource>()[1].Play();
                    star3.GetComponent<Animation>().Play("Add");
                    boxBonusSummaryGUI.text = coinsCollected + "x4";
                    boxBonusSummaryGUI.GetComponent<Animation>().Play("Add");
                    yield return new WaitForSeconds(1.5f);
                    coinsCollected *= 4;
                }

                

                break;
            // CountPoints only passes 1, 2 or 3, so this branch is not reached from there.
            default:
                break;
        }

        // coinsCollected now holds the multiplied value, which becomes both the shown and the
        // stored total.
        pointsSummary = coinsCollected;
        // Below three stars, the total's first sound plays. With three stars, the flash is
        // activated and the total's second AudioSource plays instead, so pointsSummaryGUI needs
        // two sources.
        if (!star3.enabled)
            pointsSummaryGUI.GetComponent<AudioSource>().Play();
       
        pointsSummaryGUI.text = pointsSummary.ToString();
        pointsSummaryGUI.GetComponent<Animation>().Play("Add");

        if (star3.enabled)
        {
            flash.SetActive(true);
            flash.GetComponent<AudioSource>().Play();
            pointsSummaryGUI.GetComponents<AudioSource>()[1].Play();
            flash.GetComponent<Animation>().Play("FlashWinScene");
        }

        yield return new WaitForSeconds(1);

        // Sets both stored bonus keys back to zero after the summary has been computed from the
        // controller's counts.
        PlayerPrefs.SetFloat("boxBonusCollected", 0);
        PlayerPrefs.SetInt("allBonusOnLevel", 0);

        // Adds the multiplied total through the controller cached in Start.
        pointsAndStarsCotrollerScript.AddPoints(pointsSummary);
        // Buttons appear in the order menu, replay, next, each with its own animation and sound.
        menuButton.gameObject.SetActive(true);
        menuButton.GetComponent<Animation>().Play("Add");
        menuButton.gameObject.GetComponent<AudioSource>().Play();

        yield return new WaitForSeconds(0.1f);

        replayButton.gameObject.SetActive(true);
        replayButton.GetComponent<Animation>().Play("Add");
        replayButton.gameObject.GetComponent<AudioSource>().Play();

        yield return new WaitForSeconds(0.1f);

        nextButton.gameObject.SetActive(true);
        nextButton.gameObject.GetComponent<AudioSource>().Play();

        yield return new WaitForSeconds(0.3f);
        // Makes the next button the EventSystem selection and fires its Highlighted trigger, so
        // keyboard or pad input starts from it.
        EventSystem.current.SetSelectedGameObject(nextButton.gameObject);
        nextButton.GetComponent<Animator>().SetTrigger("Highlighted");

        // The achievement check runs only after the buttons are shown.
        if (SteamAchivements.Instance)
            SteamAchivements.Instance.CheckIfAchievementComplete();

        yield return null;
    }  
}
