/*
 * Singleton that runs the two in-level boosters: a stunning fart that stuns the Enemy when it is
 * near, and matches spent on a power jump or dash. Awake finds the UI indicators by fixed Canvas
 * paths and loads tuning from Saver; Start reads the match count. Each use checks a chain of
 * flags, lowers a count, saves through Saver, and starts coroutines that drain a radial fill and
 * clear the active flag. BoosterCounter blocks further match use for waitTimeAfterBooster seconds.
 * Enemy.Instance and PlayerAbilities.Instance must exist when boosters are used.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoostersController : MonoBehaviour {

    private static BoostersController instance = null;
    public static BoostersController Instance
    {
        get { return instance; }
    }

    private GameObject stunningFartIndicator;
    private Image stunningFartImage;
    private Image stunningFartCounter;
    [HideInInspector]
    public bool fartActive;
    private GameObject matchesIndicator;
    private Image matchesCounter;
    private Text matchesText;
    private Animation matchesAnimation;
    [HideInInspector]
    public bool matchesActive;
    private int fartAmount;
    private int matchesAmount;
    [HideInInspector]
    public bool tutorial;
    private PlayerAbilities player;
    private bool boosterCountrer;
    [HideInInspector]
    public bool stopEnemyTutorial;
    public bool testFartJump;
    private float enemySlowTime = 3f;
    [HideInInspector]
    public int slowEnemyAmount = 1;
    [HideInInspector]
    public bool boostersActive = true;
    [HideInInspector]
    public bool canUseMatches = true;
    public bool slowDownEnemyActive = true;
    private float waitTimeAfterBooster = 2.5f;

    private void Awake()
    {
        // A second instance destroys its whole GameObject; the first one is kept.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;

        boostersActive = true;
        // These lookups depend on exact hierarchy names; if an object is renamed, Find returns
        // null and Awake throws.
        stunningFartIndicator = GameObject.Find("Canvas/Indicators/StunningFart");
        stunningFartImage = GameObject.Find("Canvas/Indicators/StunningFart/StunningFartImage").GetComponent<Image>();
        // The stun counter image must be the first child of the stun image.
        stunningFartCounter = stunningFartImage.transform.GetChild(0).GetComponent<Image>();
        matchesIndicator = GameObject.Find("Canvas/Indicators/Matches");
        matchesCounter = GameObject.Find("Canvas/Indicators/Matches/MatchesImage/MatchesCounter").GetComponent<Image>();
        matchesText = GameObject.Find("Canvas/Indicators/Matches/Text").GetComponent<Text>();
        matchesAnimation = GameObject.Find("Canvas/Indicators/Matches/MatchesImage").GetComponent<Animation>();

        if(!slowDownEnemyActive){
            stunningFartIndicator.SetActive(false);
        }

        // Saver values replace the field defaults of 3, 1 and 2.5.
        if (Saver.Instance)
        {
            enemySlowTime = Saver.Instance.enemySlowTime;
            slowEnemyAmount = Saver.Instance.slowEnemyAmount;
            waitTimeAfterBooster = Saver.Instance.waitTimeAfterBooster;
        }
    }

    void Start()
    {
        if(TutController.Instance){
            tutorial = true;
        }

        fartAmount = 1;
        // Start reads Saver.Instance without a check, so Saver must exist by now.
        matchesAmount = Saver.Instance.matches;
        matchesCounter.enabled = false;
        DisplayTextOnMatches(matchesAmount);
        player = PlayerAbilities.Instance;

    }

    public void UseSlowEnemy()
    {
        // Every condition must hold: boosters on, enemy able to kill, no tutorial, player alive,
        // feature enabled, no stun running, and at least one use left.
        if (boostersActive && Enemy.Instance.enemyCanKill && !tutorial && fartAmount > 0 && !PlayerAbilities.Instance.dead && !stopEnemyTutorial && slowDownEnemyActive && !fartActive && slowEnemyAmount > 0)
        {
            fartActive = true;
            // With the default of 1, the first use drops this to 0.
            slowEnemyAmount--;

            if (!tutorial)
            {
                if (Saver.Instance)
                {
                    Saver.Instance.SaveBoosters();
                }
            }
            StartCoroutine(SlowCoroutine());
        }
    }

    public void UsePowerJump()
    {
        // boosterCountrer is shared by jump and dash, so using either one blocks both until
        // BoosterCounter ends.
        if(boostersActive && Enemy.Instance.enemyCanKill && !tutorial && canUseMatches && !boosterCountrer){
            if(matchesAmount > 0){
                if(!matchesActive){
                    StartCoroutine(BoosterCounter());

                    player.FartJump();
                    matchesActive = true;
                    matchesCounter.gameObject.SetActive(true);

                    if(Saver.Instance){
                        // E.g. with 3 matches, Saver receives 2, and the text below shows 2.
                        Saver.Instance.matches = matchesAmount - 1;
                        Saver.Instance.SaveBoosters();
                        matchesAmount--;
                    }
                    StartCoroutine(MatchesCounterActive());
                    DisplayTextOnMatches(matchesAmount);
                    GameControler.Instance.analyticsMatchesUsedInLevel++;
                }
            }else{
                // With zero matches, a "no farts" cloud is shown instead and nothing is spent.
                NoMatches();
            }

        }
    }

    public void UsePowerDash()
    {
        if(boostersActive && Enemy.Instance.enemyCanKill && !tutorial && canUseMatches && !boosterCountrer){
            if(matchesAmount > 0){
                if(!matchesActive){
                    StartCoroutine(BoosterCounter());

                    player.FartDash();
                    matchesActive = true;
                    matchesCounter.gameObject.SetActive(true);

                    if(Saver.Instance){
                        Saver.Instance.matches = matchesAmount - 1;
                        Saver.Instance.SaveBoosters();
                            matchesAmount--;
                    }

                    StartCoroutine("MatchesCounterActive");
                    DisplayTextOnMatches(matchesAmount);
                    GameControler.Instance.analyticsMatchesUsedInLevel++;
                }
            }else{
                NoMatches();
            }
        }
    }

    void NoMatches(){
        player.MakeNoFartsCloud();
    }

    public void AddPower()
    {
            // Gives one match and saves the total when a Saver exists.
            matchesAmount ++;
            DisplayTextOnMatches(matchesAmount);
            if (Saver.Instance)
            {
                Saver.Instance.matches = matchesAmount;
                Saver.Instance.SaveBoosters();
            }
    }

    public System.Collections.IEnumerator SlowCoroutine()
    {
        player.MakeFartStopCloud();
        // Passing the player's Transform lets the proximity check follow the player as it moves.
        StartCoroutine(FartCloud(player.transform));

        if (slowEnemyAmount > 0)
        {
            // Uses remain, so the counter drains from timer 2 divided by waitTimeAfterBooster;
            // with 2.5 the fill runs from 0.8 to 0 over 2 seconds, then fartActive clears.
            stunningFartCounter.gameObject.SetActive(true);
            {
                float timer = 2;
                while (timer >= 0)
                {
                    stunningFartCounter.fillAmount = timer / waitTimeAfterBooster;
                    yield return null;
                    timer -= Time.deltaTime;
                }
            }

            stunningFartCounter.fillAmount = 1;
            stunningFartCounter.gameObject.SetActive(false);
            fartActive = false;
        }

        else
        {
            // No uses remain, so the icon is dimmed to half alpha and fartActive stays true, which
            // keeps UseSlowEnemy blocked.
            Color color = stunningFartImage.color;
            color.a = 0.5f;

            stunningFartImage.GetComponent<Image>().color = color;
        }
    }

    private System.Collections.IEnumerator FartCloud(Transform fartCloudPosition)
    {
        float timer = 0;
        while (timer < 1)
        {
            // Each frame for up to one second, a player-minus-enemy x gap under 12 stuns the enemy
            // for enemySlowTime and ends the check. E.g. a gap of 10 stuns at once; a gap of 15
            // stuns only if it closes within that second.
            if ((fartCloudPosition.position.x - Enemy.Instance.transform.position.x) < 12)
            {
                Enemy.Instance.StartCoroutine("Stunned", enemySlowTime);
                yield break;
            }
            yield return null;
            timer += Time.deltaTime;
        }
    }

    public void CanUseMatches(bool canUse){
        canUseMatches = canUse;
    }

    private System.Collections.IEnumerator MatchesCounterActive()
    {
        matchesCounter.enabled = true;
        {
            float timer = waitTimeAfterBooster;
            // The fill falls from 1 to 0 over waitTimeAfterBooster, e.g. 0.5 after 1.25 of 2.5
            // seconds.
            while (timer >= 0)
            {
                matchesCounter.fillAmount = timer / waitTimeAfterBooster;
                yield return null;
                timer -= Time.deltaTime;
            }
        }
        // The fill is reset for the next use, and clearing matchesActive allows another match once
        // BoosterCounter has also ended.
        matchesCounter.fillAmount = 1;
        matchesCounter.gameObject.SetActive(false);
        matchesActive = false;
        matchesCounter.enabled = false;
        matchesAnimation.Play();
    }

    void DisplayTextOnMatches(int amount){
        matchesText.text = amount.ToString() ;
    }

    private System.Collections.IEnumerator BoosterCounter()
    {
        // Same duration as MatchesCounterActive, so both locks clear at about the same time.
        boosterCountrer = true;
        yield return new WaitForSeconds(waitTimeAfterBooster);
        boosterCountrer = false;
    }
}
