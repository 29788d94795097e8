/*
 * Runs the level win screen. On Start it reads the finished level's results and turns the share of
 * green beans collected into one to three gold beans. It then writes the new totals, high score
 * and unlock flags to Saver, and sets up the progress bar and the bean slots. GreenBeanProgressBar
 * then animates the bar filling and reveals gold beans as thresholds pass, then chains into
 * AddGreenAndGoldBeans, which plays the add animations, refreshes the on-screen totals and ends in
 * ShowButtons. Saving happens in Start, before any animation, while allGreenBeans and allGoldBeans
 * keep the pre-win totals so the GUI changes only when the animations reach that point. The harder
 * difficulty swaps green bean scoring for one fixed gold bean, and a replayed harder level skips
 * straight to the buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// Single instance reached through Instance; Awake destroys any later copy.
/// </summary>
public class WinController : MonoBehaviour {
    //CONST
    private const float GoldBeanAddAnimDuration = 0.35f;

    //BASIC DATA
    private GameControler.Difficulty difficulty;
    /// <summary>
    /// Totals read from Saver at Start, before this win is added; they are refreshed from Saver
    /// only as the add animations finish, so the displayed totals lag the saved ones.
    /// </summary>
    private int allGreenBeans;
    private int allGoldBeans;

    private int greenBeansCollected;
    /// <summary>
    /// Collected divided by the level total, e.g. 30 of 40 gives 0.75; forced to 1 on harder.
    /// </summary>
    private float greenBeanCollectedPercent;
    private int greenBeansOnLevel;
    private int goldBeansCollected;
    /// <summary>
    /// Gold beans earned beyond the previous high score, starting at 0; picks which add animation
    /// branch runs.
    /// </summary>
    private int goldBeansToAdd;

    private int loadedLevel;
    /// <summary>
    /// Previous best gold bean count, 0 to 3 as PrepareGoldBeans reads it; it is read before
    /// CountGoldBeansAndAdd overwrites the saved value, so it keeps the old record.
    /// </summary>
    private int levelHighScore;
    private bool harderWasFinishedBefore;
    /// <summary>
    /// Set when this run writes a new score; it shows the record sign and enables the gold bean add
    /// animations.
    /// </summary>
    private bool newRecord;

    //GREEN BEANS
    public Animator monster;
    public Animation blackboardMonster;
    public Animator chairMonster;

    public Text greenBeansCollectedText;

    public Image progressBar;
    /// <summary>
    /// Bar width in UI units, captured in PrepareProgressBar; fill fractions are multiplied by it
    /// to place the indicator and threshold markers.
    /// </summary>
    private float progressBarLength;
    public Image progressBarIndicator;
    public Animation greenBeanToAddAnimation;

    public RectTransform goldBeanIndicator_2;
    public RectTransform goldBeanIndicator_3;

    /// <summary>
    /// SmoothDamp's running velocity, carried between frames by ref; starts at 0.
    /// </summary>
    private float progressBarVelocity;
    /// <summary>
    /// Fractions of the level's green beans needed for two and three gold beans; below 0.45 the
    /// player still gets one.
    /// </summary>
    private float greenBeansToGet2GoldBeans = 0.45f;
    private float greenBeansToGet3GoldBeans = 0.9f;
    /// <summary>
    /// Approximate seconds SmoothDamp takes to reach its target.
    /// </summary>
    private float progressBarSmoothTime = 1.2f;

    //GOLD BEANS
    public GameObject oldGoldBean1;
    /// <summary>
    /// Slots showing beans earned on earlier runs, enabled by PrepareGoldBeans and re-enabled after
    /// an add animation.
    /// </summary>
    public GameObject oldGoldBean2;
    public GameObject oldGoldBean3;

    /// <summary>
    /// Animators for the three earned beans; "Show" reveals one during the bar fill and "Add" plays
    /// when it joins the total.
    /// </summary>
    public Animator goldBean1;
    public Animator goldBean2;
    public Animator goldBean3;

    public Animation newRecordSign;

    /// <summary>
    /// Single bean used on harder in place of the three.
    /// </summary>
    [SerializeField] private Animator goldBeanHarder;
    /// <summary>
    /// Shown only when a harder level is replayed after being completed, since no bean is awarded
    /// then.
    /// </summary>
    [SerializeField] private GameObject goldBeanAlreadyAdded;

    [SerializeField] private Animation blackboardMonsterHarder;

    //BUTTONS
    public Animation buttons;
    /// <summary>
    /// Disabled in Start and enabled in ShowButtons, so nothing can be pressed while results are
    /// still animating.
    /// </summary>
    public Button[] buttonsUI;
    public GameObject menuButton;

    public Animation greenBeansPoints;
    public Animation goldBeansPoints;

    //SOUND
    public WinSounds winSounds;

    //PARTY STUFF
    public GameObject[] partyStuff;

    /// <summary>
    /// Toggled in Start so only the layout for the current difficulty is visible.
    /// </summary>
    [SerializeField] private GameObject harderRoot;

    [SerializeField] private GameObject hardRoot;
    //TEST VARIABLES
    [Header("TEST VARIABLES")] public bool test;
    /// <summary>
    /// Used in place of GameControler and Saver reads when test is set; results are still written
    /// to Saver.
    /// </summary>
    public int greenBeansCollectedTest;
    public int greenBeansOnLevelTest;
    public int loadedLevelTest;
    public int levelHighScoreTest;
    public bool harderWasFinishedBeforeTest;
    public GameControler.Difficulty difficultyTest;

    //INSTANCE
    private static WinController instance = null;

    public static WinController Instance {
        get { return instance; }
    }

    /// <summary>
    /// Keeps the first WinController as instance; a later one destroys its own GameObject and
    /// returns before overwriting it.
    /// </summary>
    private void Awake() {
        if (instance != null && instance != this) {
            Destroy(gameObject);
            return;
        }

        instance = this;
    }

    private void Start() {
        Cursor.lockState = CursorLockMode.None;
        Cursor.lockState = CursorLockMode.Confined;

        foreach (var go in partyStuff) {
            go.SetActive(false);
        }

        foreach (var b in buttonsUI) {
            b.interactable = false;
        }

        // Captured before CountGoldBeansAndAdd and AddGreenBeans add this win, so the totals shown
        // first are the old ones.
        allGreenBeans = Saver.Instance.greenBeans;
        allGoldBeans = Saver.Instance.goldBeans;

        InGameGUI.Instance.UpdateBeansPointsText(allGreenBeans, allGoldBeans);

        PointsAndStarsCotroller.Instance.ShowMatches();

        // When test is set, inspector values replace the level results; the save writes below
        // still go to Saver.
        if (!test) {
            difficulty = GameControler.Instance.difficulty;
            loadedLevel = GameControler.Instance.levelToLoad;
            levelHighScore = Saver.Instance.levels[loadedLevel].highscore;
            greenBeansCollected = GameControler.Instance.allGreenBeansCollected;
            greenBeansOnLevel = GameControler.Instance.allGreenBeansInLevel;
            harderWasFinishedBefore = Saver.Instance.levels[loadedLevel].completedHarder;
        }
        else {
            difficulty = difficultyTest;
            greenBeansCollected = greenBeansCollectedTest;
            greenBeansOnLevel = greenBeansOnLevelTest;
            loadedLevel = loadedLevelTest;
            levelHighScore = levelHighScoreTest;
            harderWasFinishedBefore = harderWasFinishedBeforeTest;
        }

        hardRoot.SetActive(difficulty == GameControler.Difficulty.hard);
        harderRoot.SetActive(difficulty == GameControler.Difficulty.harder);

        // A harder level already completed earns nothing again: no scoring, saving or bar setup
        // runs, and the buttons appear at once.
        if (difficulty == GameControler.Difficulty.harder && harderWasFinishedBefore) {
            HarderWasCompleted();
        }
        else {
            if (SteamAchivements.Instance) {
                SteamAchivements.Instance.numberOfGreenBeansCollected = greenBeansCollected;
                SteamAchivements.Instance.numberOfGreenBeansInLevel = greenBeansOnLevel;
            }

            // Random.Range with ints excludes the upper bound, so Show gets 1 to 4.
            monster.SetInteger("Show", Random.Range(1, 5));
            // CountGoldBeansCollected must run first: it sets goldBeansCollected and, on harder,
            // zeroes greenBeansCollected, which CountGoldBeansAndAdd and AddGreenBeans then read.
            CountGoldBeansCollected();
            CountGoldBeansAndAdd();
            AddGreenBeans();
            PrepareGoldBeans();
            PrepareProgressBar();
        }
    }

    private void CountGoldBeansCollected() {
        // Cast to float so the division is fractional; 20 of 40 gives 0.5, at least 0.45 but below
        // 0.9, so two gold beans, while 36 of 40 gives 0.9 and three.
        greenBeanCollectedPercent = (float) greenBeansCollected / (float) greenBeansOnLevel;

        if (greenBeanCollectedPercent >= greenBeansToGet2GoldBeans) {
            if (greenBeanCollectedPercent >= greenBeansToGet3GoldBeans) {
                goldBeansCollected = 3;
            }
            else {
                goldBeansCollected = 2;
            }
        }
        else {
            goldBeansCollected = 1;
        }

        // Harder ignores green beans: one gold bean, a full bar and no green beans to add.
        if (difficulty == GameControler.Difficulty.harder) {
            goldBeansCollected = 1;
            greenBeanCollectedPercent = 1;
            greenBeansCollected = 0;
        }

        StartCoroutine(Music.Instance.VolumeUp());
        // Three beans or harder gets the party music, confetti and partyStuff; otherwise the calm
        // track and thumb pose.
        if (goldBeansCollected > 2 || difficulty == GameControler.Difficulty.harder) {
            Music.Instance.PlayMusic("winCrazy");
            monster.SetBool("Confetti", true);
            foreach (var go in partyStuff) {
                go.SetActive(true);
            }
        }
        else {
            Music.Instance.PlayMusic("winCalm");
            monster.SetBool("Thumb", true);
        }
    }

    /// <summary>
    /// Writes the score to Saver. On hard it saves only when goldBeansCollected beats the old high
    /// score, adding just the difference: an old best of 1 and a new 3 gives goldBeansToAdd 2. On
    /// harder each first completion adds exactly one bean. Any other difficulty throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private void CountGoldBeansAndAdd() {
        switch (difficulty) {
            case GameControler.Difficulty.hard:
                if (goldBeansCollected > levelHighScore) {
                    Debug.Log("udalo sie!");
                    Saver.Instance.levels[loadedLevel].highscore = goldBeansCollected;
                    // Mathf.Min clamps the index, so on the last level this unlocks that same
                    // level rather than indexing past the array.
                    Saver.Instance.levels[Mathf.Min(loadedLevel + 1, Saver.Instance.levels.Length - 1)].unlocked = true;
                    Saver.Instance.levels[loadedLevel].completed = true;
                    Saver.Instance.SaveLevels();
                    // goldBeansToAdd starts at 0, so this sets it to the gain.
                    goldBeansToAdd = goldBeansToAdd + (goldBeansCollected - levelHighScore);
                    Saver.Instance.goldBeans = Saver.Instance.goldBeans + goldBeansToAdd;

                    newRecord = true;

                    if (SteamAchivements.Instance) {
                        SteamAchivements.Instance.AddSteamStat(SteamAchivements.StatId.totalGoldBeansCollected,
                            goldBeansToAdd);
                        SteamAchivements.Instance.numberOfGoldBeansCollected = goldBeansCollected;
                    }
                }
                else {
                    Debug.Log("nie udalo sie!");
                    newRecord = false;
                }

                break;
            case GameControler.Difficulty.harder:
                // Marks completedHarder so a replay goes through HarderWasCompleted.
                Saver.Instance.levels[loadedLevel].completedHarder = true;
                Saver.Instance.SaveLevels();

                goldBeansToAdd++;
                Saver.Instance.goldBeans++;

                newRecord = true;

                if (SteamAchivements.Instance) {
                    SteamAchivements.Instance.AddSteamStat(SteamAchivements.StatId.totalGoldBeansCollected,
                        goldBeansToAdd);
                    SteamAchivements.Instance.numberOfGoldBeansCollected = goldBeansCollected;
                }

                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Adds greenBeansCollected to the saved total and the stat; on harder it is already 0 here, so
    /// nothing is added.
    /// </summary>
    private void AddGreenBeans() {
        if (SteamAchivements.Instance) {
            SteamAchivements.Instance.AddSteamStat(SteamAchivements.StatId.totalGreenBeansCollected,
                greenBeansCollected);
        }

        Saver.Instance.greenBeans = Saver.Instance.greenBeans + greenBeansCollected;
        Saver.Instance.SavePoints();
    }

    /// <summary>
    /// Shows one slot per point of the old high score, for beans earned before this run; new beans
    /// are animated in later. Only hard uses these slots.
    /// </summary>
    private void PrepareGoldBeans() {
        if (difficulty == GameControler.Difficulty.hard) {
            switch (levelHighScore) {
                case 0:
                    oldGoldBean1.SetActive(false);
                    oldGoldBean2.SetActive(false);
                    oldGoldBean3.SetActive(false);
                    break;
                case 1:
                    oldGoldBean1.SetActive(true);
                    oldGoldBean2.SetActive(false);
                    oldGoldBean3.SetActive(false);
                    break;
                case 2:
                    oldGoldBean1.SetActive(true);
                    oldGoldBean2.SetActive(true);
                    oldGoldBean3.SetActive(false);
                    break;
                case 3:
                    oldGoldBean1.SetActive(true);
                    oldGoldBean2.SetActive(true);
                    oldGoldBean3.SetActive(true);
                    break;
            }
        }
    }

    /// <summary>
    /// Places the two- and three-bean markers at their thresholds along the bar, e.g. a 400-unit
    /// bar puts them at 180 and 360, and empties the bar and counter for the fill.
    /// </summary>
    private void PrepareProgressBar() {
        greenBeansCollectedText.text = "0";
        progressBarLength = progressBar.rectTransform.sizeDelta.x;
        goldBeanIndicator_2.anchoredPosition = new Vector2(
            greenBeansToGet2GoldBeans * progressBarLength,
            goldBeanIndicator_2.anchoredPosition.y);
        goldBeanIndicator_3.anchoredPosition = new Vector2(
            greenBeansToGet3GoldBeans * progressBarLength,
            goldBeanIndicator_3.anchoredPosition.y);
        progressBar.fillAmount = 0;
    }

    /// <summary>
    /// Animates the result after a one second pause and then starts AddGreenAndGoldBeans. It relies
    /// on Start having run, since it reads progressBarLength and greenBeanCollectedPercent.
    /// </summary>
    public IEnumerator GreenBeanProgressBar() {
        yield return new WaitForSeconds(1f);

        float fillAmount = 0;
        float greenBeanToShow = 0;
        float greenBeanToShowOld = 0;
        bool goldBean2Shown = false;
        bool goldBean3Shown = false;
        // Caps the fill loop at about three seconds of frames so it ends even if SmoothDamp is
        // slow to cross the target.
        float timeLeft = 3f;

        if (difficulty == GameControler.Difficulty.harder) {
            ShowGoldBean(goldBeanHarder, 1f);
        }
        else {
            ShowGoldBean(goldBean1, 1);
            while (fillAmount < greenBeanCollectedPercent && timeLeft > 0) {
                // The target sits 0.1 above the real percent because SmoothDamp only approaches
                // its target; aiming past it lets fillAmount reach the percent and end the loop.
                // Reading back progressBar.fillAmount makes each frame continue from the last.
                fillAmount = Mathf.SmoothDamp(progressBar.fillAmount, greenBeanCollectedPercent + 0.1f,
                    ref progressBarVelocity, progressBarSmoothTime);
                progressBar.fillAmount = fillAmount;
                progressBarIndicator.rectTransform.anchoredPosition = new Vector2(
                    fillAmount * progressBarLength,
                    progressBarIndicator.rectTransform.anchoredPosition.y);
                greenBeanToShowOld = greenBeanToShow;

                // Converts the fill back to a bean count, e.g. fill 0.5 on a 40-bean level shows
                // 20.
                greenBeanToShow = fillAmount * greenBeansOnLevel;
                greenBeansCollectedText.text = ((int) greenBeanToShow).ToString();

                // Passes this frame's and the previous frame's counts so a tick plays only when
                // the whole number rises.
                PlayGreenBeanSound((int) greenBeanToShow, (int) (greenBeanToShowOld), greenBeansCollected,
                    winSounds.addingGreenBeanClip);

                // Each bean is revealed once, when the bar first passes its threshold, at rising
                // pitch.
                if (fillAmount >= greenBeansToGet2GoldBeans && !goldBean2Shown) {
                    goldBean2Shown = true;
                    ShowGoldBean(goldBean2, 1.2f);
                }

                if (fillAmount >= greenBeansToGet3GoldBeans && !goldBean3Shown) {
                    goldBean3Shown = true;
                    ShowGoldBean(goldBean3, 1.4f);
                }

                timeLeft -= Time.deltaTime;
                yield return null;
            }

            // The text is then set to the exact count, since the animated count is truncated and
            // may be cut short by the timer.
            winSounds.PlayBeanSound(winSounds.addingGreenBeanClip, 1);
            greenBeansCollectedText.text = greenBeansCollected.ToString();
        }

        monster.SetTrigger("Middle");
        // Reveals any threshold bean the loop missed, for example when the three second cap ended
        // it early.
        if (greenBeanCollectedPercent >= greenBeansToGet2GoldBeans && !goldBean2Shown) {
            goldBean2Shown = true;
            ShowGoldBean(goldBean2, 1.2f);
        }

        if (greenBeanCollectedPercent >= greenBeansToGet3GoldBeans && !goldBean3Shown) {
            goldBean3Shown = true;
            ShowGoldBean(goldBean3, 1.4f);
        }

        // The record sign adds a second of delay in total.
        if (newRecord) {
            yield return new WaitForSeconds(0.5f);
            newRecordSign.Play();
            yield return new WaitForSeconds(0.5f);
        }

        yield return new WaitForSeconds(1f);
        // Floor is triggered here when no green beans were counted or on harder; ShowButtons
        // triggers it again.
        if (greenBeansCollected == 0 || difficulty == GameControler.Difficulty.harder) {
            monster.SetTrigger("Floor");
        }

        StartCoroutine(AddGreenAndGoldBeans());
    }

    /// <summary>
    /// Each reveal plays the gold bean clip; callers raise the pitch per bean so successive ones
    /// sound higher.
    /// </summary>
    private void ShowGoldBean(Animator goldBeanToShow, float pitch) {
        goldBeanToShow.SetTrigger("Show");
        winSounds.PlayBeanSound(winSounds.addingGoldBeanClip, pitch);
    }

    /// <summary>
    /// Plays the gain after half a second: party animations for three beans or harder, then the
    /// gold beans added this run, then green beans, each step refreshing the GUI totals from Saver,
    /// and ends with the achievement check and ShowButtons.
    /// </summary>
    private IEnumerator AddGreenAndGoldBeans() {
        yield return new WaitForSeconds(0.5f);

        if (goldBeansCollected > 2 || difficulty == GameControler.Difficulty.harder) {
            if (difficulty == GameControler.Difficulty.harder) {
                blackboardMonsterHarder.Play();
            }
            else {
                blackboardMonster.Play();
            }

            chairMonster.SetTrigger("Party");
        }

        // Harder adds its single bean and refreshes the gold total after half a second; the record
        // branches are skipped.
        if (difficulty == GameControler.Difficulty.harder) {
            goldBeanHarder.SetTrigger("Add");
            winSounds.PlayBeanSound(winSounds.addingGoldBeanClip, 1f);
            yield return new WaitForSeconds(0.5f);
            allGoldBeans = Saver.Instance.goldBeans;
            InGameGUI.Instance.UpdateBeansPointsText(allGreenBeans, allGoldBeans);
        }
        else if (newRecord) {
            // With an old record, new beans fill the slots above it from the top down: one bean
            // over an old best of 2 adds bean 3, over an old best of 1 adds bean 2, and two beans
            // over an old best of 1 add beans 3 then 2.
            if (levelHighScore > 0) {
                switch (goldBeansToAdd) {
                    case 1:
                        if (levelHighScore > 1) {
                            // The old slot is re-enabled after the 0.35 second add animation, so
                            // the bean stays visible once animated.
                            StartCoroutine(ReactivateBlankBean(oldGoldBean3, GoldBeanAddAnimDuration));
                            goldBean3.SetTrigger("Add");
                        }
                        else {
                            StartCoroutine(ReactivateBlankBean(oldGoldBean2, GoldBeanAddAnimDuration));
                            goldBean2.SetTrigger("Add");
                        }

                        winSounds.PlayBeanSound(winSounds.addingGoldBeanClip, 1f);
                        break;
                    case 2:
                        StartCoroutine(ReactivateBlankBean(oldGoldBean3, GoldBeanAddAnimDuration));
                        goldBean3.SetTrigger("Add");
                        winSounds.PlayBeanSound(winSounds.addingGoldBeanClip, 1f);
                        yield return new WaitForSeconds(0.1f);
                        StartCoroutine(ReactivateBlankBean(oldGoldBean2, GoldBeanAddAnimDuration));
                        goldBean2.SetTrigger("Add");
                        winSounds.PlayBeanSound(winSounds.addingGoldBeanClip, 1.2f);
                        break;
                    case 3:
                        StartCoroutine(ReactivateBlankBean(oldGoldBean3, GoldBeanAddAnimDuration));
                        goldBean3.SetTrigger("Add");
                        winSounds.PlayBeanSound(winSounds.addingGoldBeanClip, 1f);
                        yield return new WaitForSeconds(0.1f);
                        StartCoroutine(ReactivateBlankBean(oldGoldBean2, GoldBeanAddAnimDuration));
                        goldBean2.SetTrigger("Add");
                        winSounds.PlayBeanSound(winSounds.addingGoldBeanClip, 1.2f);
                        yield return new WaitForSeconds(0.1f);
                        StartCoroutine(ReactivateBlankBean(oldGoldBean1, GoldBeanAddAnimDuration));
                        goldBean1.SetTrigger("Add");
                        winSounds.PlayBeanSound(winSounds.addingGoldBeanClip, 1.4f);
                        break;
                }
            }
            else {
                // With no old record, new beans are added from bean 1 upward, 0.1 seconds apart at
                // pitches 1, 1.2 and 1.4.
                switch (goldBeansToAdd) {
                    case 1:
                        StartCoroutine(ReactivateBlankBean(oldGoldBean1, GoldBeanAddAnimDuration));
                        goldBean1.SetTrigger("Add");
                        winSounds.PlayBeanSound(winSounds.addingGoldBeanClip, 1f);
                        break;
                    case 2:
                        StartCoroutine(ReactivateBlankBean(oldGoldBean1, GoldBeanAddAnimDuration));
                        goldBean1.SetTrigger("Add");
                        winSounds.PlayBeanSound(winSounds.addingGoldBeanClip, 1);
                        yield return new WaitForSeconds(0.1f);
                        winSounds.PlayBeanSound(winSounds.addingGoldBeanClip, 1.2f);
                        StartCoroutine(ReactivateBlankBean(oldGoldBean2, GoldBeanAddAnimDuration));
                        goldBean2.SetTrigger("Add");
                        break;
                    case 3:
                        StartCoroutine(ReactivateBlankBean(oldGoldBean1, GoldBeanAddAnimDuration));
                        goldBean1.SetTrigger("Add");
                        winSounds.PlayBeanSound(winSounds.addingGoldBeanClip, 1);
                        yield return new WaitForSeconds(0.1f);
                        StartCoroutine(ReactivateBlankBean(oldGoldBean2, GoldBeanAddAnimDuration));
                        goldBean2.SetTrigger("Add");
                        winSounds.PlayBeanSound(winSounds.addingGoldBeanClip, 1.2f);
                        yield return new WaitForSeconds(0.1f);
                        StartCoroutine(ReactivateBlankBean(oldGoldBean3, GoldBeanAddAnimDuration));
                        goldBean3.SetTrigger("Add");
                        winSounds.PlayBeanSound(winSounds.addingGoldBeanClip, 1.4f);
                        break;
                }
            }

            yield return new WaitForSeconds(0.5f);
            goldBeansPoints.Play("Add");
            // Only now is the displayed gold total taken from Saver, which was updated back in
            // Start.
            allGoldBeans = Saver.Instance.goldBeans;
            InGameGUI.Instance.UpdateBeansPointsText(allGreenBeans, allGoldBeans);
        }

        // True for every non-harder run; on harder greenBeansCollected was set to 0, so the green
        // bean step is skipped.
        if (greenBeansCollected > 0 || difficulty != GameControler.Difficulty.harder) {
            greenBeanToAddAnimation.Play();
            yield return new WaitForSeconds(0.5f);
            greenBeansPoints.Play("Add");
            winSounds.PlayBeanSound(winSounds.showGreenBean, 1f);
            allGreenBeans = Saver.Instance.greenBeans;
            InGameGUI.Instance.UpdateBeansPointsText(allGreenBeans, allGoldBeans);
            yield return new WaitForSeconds(0.5f);
        }

        if (SteamAchivements.Instance) {
            SteamAchivements.Instance.CheckIfAchievementComplete();
        }

        ShowButtons();
    }

    /// <summary>
    /// Re-enables a slot after waitTime seconds, running alongside the caller's own waits.
    /// </summary>
    private IEnumerator ReactivateBlankBean(GameObject beanObj, float waitTime) {
        yield return new WaitForSeconds(waitTime);
        beanObj.SetActive(true);
    }

    /// <summary>
    /// ResetLevelStats runs first on both paths. Once the saved gold total reaches
    /// MaxGoldBeansCount, the GameCompleted scene loads, but only the first time, since the
    /// PlayerPrefs flag is then set to 1; otherwise the buttons are enabled.
    /// </summary>
    private void ShowButtons() {
        GameControler.Instance.ResetLevelStats();
        if (Saver.Instance.goldBeans >= PointsAndStarsCotroller.MaxGoldBeansCount && PlayerPrefs.GetInt("GameCompletedShowed", 0) == 0) {
            PlayerPrefs.SetInt("GameCompletedShowed", 1);
            SceneManager.LoadScene("GameCompleted");
        }
        else {
            foreach (var b in buttonsUI) {
                b.interactable = true;
            }

            // Gives the menu button the selection so input navigation starts from it.
            EventSystem.current.SetSelectedGameObject(menuButton);
            buttons.Play();
            monster.SetTrigger("Floor");
        }
    }

    /// <summary>
    /// Path for a replayed harder level: calm music, the already-added bean shown with the monster
    /// hidden, no record and no saving, then straight to the buttons.
    /// </summary>
    private void HarderWasCompleted() {
        Music.Instance.PlayMusic("winCalm");
        newRecord = false;
        goldBeanAlreadyAdded.SetActive(true);
        monster.gameObject.SetActive(false);

        if (SteamAchivements.Instance) {
            SteamAchivements.Instance.CheckIfAchievementComplete();
        }

        ShowButtons();
    }

    private void PlayGreenBeanSound(int after, int before, int collected, AudioClip clip) {
        // Pitch rises from 1 toward 2 as the count nears the collected total, e.g. 10 of 40 gives
        // 1.25.
        float pitch = 1 + ((float) after / collected);

        if (after > before) {
            winSounds.PlayBeanSound(clip, pitch);
        }
    }
}
