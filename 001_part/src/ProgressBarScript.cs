/*
 * Shows how far the player has run through the level as a filled bar, a moving percentage marker
 * and a text. Start finds the player, start, win and three checkpoint objects by tag and measures
 * everything along x relative to the start object. Update repeats the player measurement each
 * frame. Positions are scaled by the bar's width, so the markers line up with the fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBarScript : MonoBehaviour
{
    private GameObject player;
    public Image progressBar;

    private GameObject start;
    private GameObject win;

    private GameObject checkpoint1;
    private GameObject checkpoint2;
    private GameObject checkpoint3;

    public Image checkpoint1GUI;
    public Image checkpoint2GUI;
    public Image checkpoint3GUI;

    public Image percentageImage;
    public Text percentageText;

    private float allDistance;
    private float playerDistanceFromStart;
    private float progressBarLength;

    private float cp1DistanceFromStart;
    private float cp2DistanceFromStart;
    private float cp3DistanceFromStart;
    private float cp1PositinOnProgressBar;
    private float cp2PositinOnProgressBar;
    private float cp3PositinOnProgressBar;

    [HideInInspector]
    public float progress;
 
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");

        start = GameObject.FindGameObjectWithTag("Start");

        win = GameObject.FindGameObjectWithTag("Win");

        checkpoint1 = GameObject.FindGameObjectWithTag("Checkpoint");

        checkpoint2 = GameObject.FindGameObjectWithTag("Checkpoint 2");
        checkpoint3 = GameObject.FindGameObjectWithTag("Checkpoint 3");

        // Level length along x. A player beyond win gives progress above 1, and a player left of
        // start gives negative progress.
        allDistance = win.transform.position.x - start.transform.position.x;

        // Bar width in UI units, used to turn fractions into marker x offsets.
        progressBarLength = progressBar.rectTransform.sizeDelta.x;

        // Checkpoint markers show only on hard, the difficulty with checkpoints, outside the tutorial; otherwise they are hidden.
        if(GameControler.Instance.difficulty == GameControler.Difficulty.hard && !GameControler.Instance.tutorial)
        {
            SetCheckpointsOnBar();
        }
        else
        {
            checkpoint1GUI.enabled = false;
            checkpoint2GUI.enabled = false;
            checkpoint3GUI.enabled = false;
        }

        playerDistanceFromStart = player.transform.position.x - start.transform.position.x;
        // Progress is also computed here, so the bar already shows the right fill before the first
        // Update.
        progress = playerDistanceFromStart / allDistance;

        progressBar.fillAmount = progress;

    }

    void SetCheckpointsOnBar ()
    {
        cp1DistanceFromStart = checkpoint1.transform.position.x - start.transform.position.x;
        cp2DistanceFromStart = checkpoint2.transform.position.x - start.transform.position.x;

        // Each checkpoint's fraction of the run: with start at 0, win at 200 and a checkpoint at x
        // 50, the fraction is 0.25, so a 400-wide bar puts that marker at 100.
        cp1PositinOnProgressBar = cp1DistanceFromStart / allDistance;
        cp2PositinOnProgressBar = cp2DistanceFromStart / allDistance;

        cp3DistanceFromStart = checkpoint3.transform.position.x - start.transform.position.x;
        cp3PositinOnProgressBar = cp3DistanceFromStart / allDistance;

        checkpoint1GUI.rectTransform.anchoredPosition = new Vector2(cp1PositinOnProgressBar * progressBarLength, checkpoint1GUI.rectTransform.anchoredPosition.y);
        checkpoint2GUI.rectTransform.anchoredPosition = new Vector2(cp2PositinOnProgressBar * progressBarLength, checkpoint2GUI.rectTransform.anchoredPosition.y);
        checkpoint3GUI.rectTransform.anchoredPosition = new Vector2(cp3PositinOnProgressBar * progressBarLength, checkpoint3GUI.rectTransform.anchoredPosition.y);
    }
    void Update()
    {
        // Once progress passes 1, the bar, marker and percentage stop updating and the text stays
        // 100%, even if the player moves back.
        if (progress <= 1)
        {

            playerDistanceFromStart = player.transform.position.x - start.transform.position.x;
            progress = playerDistanceFromStart / allDistance;


            // The cast truncates, so 0.999 shows 99%.
            percentageText.text = ((int)(progress * 100)).ToString() + "%";


            progressBar.fillAmount = progress;

            // Marker x = progress × bar width; for example 0.5 on a 400-wide bar puts it at 200.
            percentageImage.rectTransform.anchoredPosition = new Vector2(progress * progressBarLength, percentageImage.rectTransform.anchoredPosition.y);

        }
        else
        {
            percentageText.text = "100%";
        }
    }
}
