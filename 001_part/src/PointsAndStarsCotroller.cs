/*
 * Keeps the player's green and gold bean counts in a singleton that persists across scenes; the
 * counts are mirrored into the Saver singleton and shown on screen. Each scene load looks up the
 * text fields of the MainMenu or Win scene by path. In MainMenu it loads the counts from Saver and
 * displays them, unless the test flag substitutes fixed values. The spending and earning methods
 * change a count, write it to Saver, save and refresh the display. Gold bean purchases then ask
 * the level and doodler controllers to recheck unlocks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PointsAndStarsCotroller : MonoBehaviour
{

    private Text greenBeansText;
    private Text goldBeansText;
    private Text matchesText;

    /// <summary>
    /// HideInInspector applies only to greenBeans; goldBeans stays visible.
    /// </summary>
    [HideInInspector]
    public int greenBeans;
    public int goldBeans;
    public bool test = false;
    public int testPoints;
    public int testStars;

    public const int MaxGoldBeansCount = 43;

    private string loadedScene;

    private static PointsAndStarsCotroller instance = null;
    public static PointsAndStarsCotroller Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
        // The object survives scene changes, so the sceneLoaded handler subscribed next stays
        // registered for the whole run; destroyed duplicates return before subscribing.
        DontDestroyOnLoad(this);

        SceneManager.sceneLoaded += OnLevelStart;

    }

    private void OnLevelStart(Scene scene, LoadSceneMode mode)
    {
        loadedScene = scene.name;

        if (loadedScene == "MainMenu")
        {
            greenBeansText = GameObject.Find("CanvasOnScreen/Points/GreenBeanText").GetComponent<Text>();
            goldBeansText = GameObject.Find("CanvasOnScreen/Points/GoldBeanText").GetComponent<Text>();
            matchesText = GameObject.Find("CanvasOnScreen/Points/MatchText").GetComponent<Text>();

            Text maxGoldBeans = GameObject.Find("CanvasOnScreen/Points/GoldBeanMaxText").GetComponent<Text>();
            maxGoldBeans.text = string.Format("/{0}", MaxGoldBeansCount);

            // Test mode pushes testStars and testPoints into Saver but does not refresh the menu
            // texts.
            if (test)
            {
                Debug.LogError("TEST W POINTSACH");
                goldBeans = testStars;
                greenBeans = testPoints;
                Saver.Instance.greenBeans = greenBeans;
                Saver.Instance.goldBeans = goldBeans;

            }
            else
            {
                LoadPoints();
                ShowPoints();
            }
        }
        else if(loadedScene == "Win")
        {
            matchesText = GameObject.Find("Canvas/Points/MatchText").GetComponent<Text>();

            Text maxGoldBeans = GameObject.Find("Canvas/Points/GoldBeans/GoldBeanMaxText").GetComponent<Text>();
            maxGoldBeans.text = string.Format("/{0}", MaxGoldBeansCount);
        }
    }

    private void LoadPoints()
    {
        // With no Saver, both counts fall back to 0.
        if (Saver.Instance)
        {
            greenBeans = Saver.Instance.greenBeans;
            goldBeans = Saver.Instance.goldBeans;
        }
        else //prevent from bad point saving
        {
            greenBeans = 0;
            goldBeans = 0;
        }
    }

    public void ShowPoints()
    {
        // Outside MainMenu the counts go to InGameGUI instead of the cached menu texts.
        if (loadedScene == "MainMenu") {
            greenBeansText.text = greenBeans.ToString();
            goldBeansText.text = goldBeans.ToString();
        }
        else
            InGameGUI.Instance.UpdateBeansPointsText(greenBeans, goldBeans);

    }

    public void AddPoints(int greenBeansToAdd)
    {
        greenBeans += greenBeansToAdd;

        //Setting saver
        Saver.Instance.greenBeans = greenBeans;
        Saver.Instance.SavePoints();

        ShowPoints();
    }


    public void SubtractPoints(int pointsToSubtract)
    {
        // The amount sold is also added to a Steam stat when SteamAchivements exists.
        if (SteamAchivements.Instance)
        {
            SteamAchivements.Instance.AddSteamStat(SteamAchivements.StatId.GereenBeansSoldByPlayer, pointsToSubtract); //steam
        }

        // There is no lower bound: subtracting 30 from 20 stores -10.
        greenBeans -= pointsToSubtract;

        //Setting saver
        Saver.Instance.greenBeans = greenBeans;
        Saver.Instance.SavePoints();


        ShowPoints();
    }

    public void ShowMatches()
    {
        matchesText.text = Saver.Instance.matches.ToString();
    }

    public void AddMatches(int matchesPrice)
    {
        // A match costs matchesPrice green beans and adds exactly one match, which is saved with
        // the boosters.
        SubtractPoints(matchesPrice);
        Saver.Instance.matches++;
        Saver.Instance.SaveBoosters();
        ShowMatches();
    }

    public void AddGoldBeans(int goldBeansPrice)
    {
        SubtractPoints(goldBeansPrice);
        Saver.Instance.goldBeans++; 

        Saver.Instance.SavePoints();
        goldBeans++;//to tylko do sklepu, bo go nie zaladuje load points, by uniknac info "otwierasz dodatkowy lvl za x zielonych fasolek" (lub "karadki") jak kupujesz jakis towar
        ShowPoints();

        // Unlock checks run after the count rises, so a purchase can unlock a level or doodler
        // straight away.
        LevelController.Instance.CheckIfLevelsUnlocked();
        DoodlersController.Instance.CheckIfDoodlersUnlocked();
    }

    public void ResetAll()
    {
        // Wipes every PlayerPrefs key, not only points; the in-memory counts keep their values.
        PlayerPrefs.DeleteAll();
    }

}
