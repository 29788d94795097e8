using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;



/// <summary>
/// Networked progress bar singleton: fills the bar for the local player and places one indicator
/// per remote player, all measured along x between the Start and Win objects.
/// </summary>
public class ProgressBar_net : NetworkBehaviour {

	[HideInInspector]
    private PlayerAbilities_net player;

    private static ProgressBar_net instance = null;
    public static ProgressBar_net Instance
    {
        get { return instance; }
    }


    private Image progressBar;
    private GameObject start;
    private GameObject win;
    private Image checkpoint1GUI;
    private Image checkpoint2GUI;
    private Image checkpoint3GUI;
    private Image percentageImage;
    private Text percentageText;

	// remote players indicators
	private Image player1Indicator;
	private Image player2Indicator;
	private Image player3Indicator;
	private Image[] playerIndicators;


    private GameObject checkpoint1;
    private GameObject checkpoint2;
    private GameObject checkpoint3;

    private float allDistance;
    private float playerDistanceFromStart;
    private float progressBarLength;

    private float cp1DistanceFromStart;
    private float cp2DistanceFromStart;
    private float cp3DistanceFromStart;

    private float cp1PositinOnProgressBar;
    private float cp2PositinOnProgressBar;
    private float cp3PositinOnProgressBar;

    [HideInInspector] public float progress;

	List<PlayerAbilities_net> remotePlayers = new List<PlayerAbilities_net>();

    void Awake()
    {

        // A second copy destroys itself, so only the first instance stays reachable through
        // Instance.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);

        }
        else
        {
            instance = this;
        }

    }


    /// <summary>
    /// Must be called before Update does any work: until then player is unset, and the start and
    /// allDistance values that remote indicators need are not yet found.
    /// </summary>
    public void StartProgressBar(PlayerAbilities_net _player)
    {
        start = GameObject.FindGameObjectWithTag("Start");
        win = GameObject.FindGameObjectWithTag("Win");
        checkpoint1 = GameObject.FindGameObjectWithTag("Checkpoint");
        checkpoint2 = GameObject.FindGameObjectWithTag("Checkpoint 2");
        checkpoint3 = GameObject.FindGameObjectWithTag("Checkpoint 3");

        progressBar = GameObject.FindGameObjectWithTag("ProgressBar").GetComponent<Image>();

        checkpoint1GUI = GameObject.FindGameObjectWithTag("CP1GUI").GetComponent<Image>();
        checkpoint2GUI = GameObject.FindGameObjectWithTag("CP2GUI").GetComponent<Image>();
        checkpoint3GUI = GameObject.FindGameObjectWithTag("CP3GUI").GetComponent<Image>();

        percentageImage = GameObject.Find ("Canvas/ProgressBar/PercentageImage").GetComponent<Image>();
        percentageText = percentageImage.transform.GetChild (0).GetComponent<Text> ();

        player = _player;

		string pName = player.name;


		// Indicators are taken in child order; each remote player gets the next one, so there must
		// be at least as many images as remote players or indexing goes past the array.
		playerIndicators = GameObject.Find ("Canvas/ProgressBar/Players").GetComponentsInChildren<Image>();


		// get in-game level length
		allDistance = win.transform.position.x - start.transform.position.x;

        // get progress bar length on Canvas (in pixels)
        progressBarLength = progressBar.rectTransform.sizeDelta.x;

        // Only x is used, so checkpoints are placed by horizontal distance alone, whatever their
        // height.
        cp1DistanceFromStart = checkpoint1.transform.position.x - start.transform.position.x;
        cp2DistanceFromStart = checkpoint2.transform.position.x - start.transform.position.x;
        cp3DistanceFromStart = checkpoint3.transform.position.x - start.transform.position.x;

        // get position in percentages for each checkpoint flag
        cp1PositinOnProgressBar = cp1DistanceFromStart / allDistance;
        // Example: start at x 0, win at x 200, checkpoint at x 50 gives 0.25, placed at 0.25 of
        // the bar length in pixels.
        cp2PositinOnProgressBar = cp2DistanceFromStart / allDistance;
        cp3PositinOnProgressBar = cp3DistanceFromStart / allDistance;

        // set flag GUI anchored position on progress bar
        checkpoint1GUI.rectTransform.anchoredPosition = new Vector2(cp1PositinOnProgressBar * progressBarLength, checkpoint1GUI.rectTransform.anchoredPosition.y);
        checkpoint2GUI.rectTransform.anchoredPosition = new Vector2(cp2PositinOnProgressBar * progressBarLength, checkpoint2GUI.rectTransform.anchoredPosition.y);
        checkpoint3GUI.rectTransform.anchoredPosition = new Vector2(cp3PositinOnProgressBar * progressBarLength, checkpoint3GUI.rectTransform.anchoredPosition.y);

        // player distance from the beginning
        playerDistanceFromStart = 0; ;


        // single frame calculations. player distance against all distance
        // example: player is 50% of the way (progress = 0.5). 
        progress = playerDistanceFromStart / allDistance;

        // display initial progress on progress bar
        progressBar.transform.localScale = new Vector3(progress, progressBar.transform.localScale.y, progressBar.transform.localScale.z);
    }

    void Update()
    {


        // Nothing is drawn for the local player until StartProgressBar has been given one.
        if (player)
        {
            // Once progress goes past 1 it is no longer recalculated here, so the bar stays at its
            // last scale and the label shows 100%.
            if (progress <= 1)
            {
                // get player potion on a path (x)
                playerDistanceFromStart = player.transform.position.x - start.transform.position.x;

                // get progress in percentage
                progress = playerDistanceFromStart / allDistance;

				// Truncated, not rounded: progress 0.499 shows "49%".
				percentageText.text = ((int)(progress * 100)).ToString() + "%";
				
				// display progress on progress bar from 0 to 1 (100%)
				progressBar.transform.localScale = new Vector3(progress, progressBar.transform.localScale.y, progressBar.transform.localScale.z);
				
				// move percentage indicator image and text as player progresses on progress bar
				percentageImage.rectTransform.anchoredPosition = new Vector2(progressBar.rectTransform.localScale.x * 750, percentageImage.rectTransform.anchoredPosition.y);
            }
            else
            {
                percentageText.text = 100 + "%";
            }
        }

		// remote players indicators
		if(remotePlayers.Count > 0){

			// Counts the indicators handed out this frame, so the ones after it can be hidden
			// below.
			int remotePlayerCounter = 0;
			foreach(PlayerAbilities_net currentPlayer in remotePlayers){

				//1.	enable icon representing a remote player on a progress bar
				playerIndicators[remotePlayerCounter].enabled = true;

				// get progress of a remote player
				float remotePlayerDistanceFromStart = currentPlayer.transform.position.x - start.transform.position.x;
				float tempRemotePlayerProgress = remotePlayerDistanceFromStart / allDistance;

				// 750 is the horizontal span used for indicator and percentage positions; progress
				// 0.5 puts the icon at x 375, independent of progressBarLength.
				playerIndicators[remotePlayerCounter].rectTransform.anchoredPosition = new Vector2(tempRemotePlayerProgress * 750, playerIndicators[remotePlayerCounter].rectTransform.anchoredPosition.y);
				// Indicator order follows the order players were added; removing a player shifts
				// everyone after them to a different icon.
				remotePlayerCounter++;

			}

			//if there is an image left on a progress bar, area that does not represent
			//a remote player (not enough remote players to signalize all of the indicators)
			//disable image representing a remote player
			for(int i = remotePlayerCounter; i <= playerIndicators.Length-1; i++){

				playerIndicators[i].enabled = false;

			}
		}
		//disable images on a progress bar representing remote players
		//events such as e.g. players left the game, therefore remotePlayers.Count == 0 (lower than 1)
		else if(playerIndicators != null){
			// Also runs on every frame with no remote players, so icons of players who left are
			// hidden.
			for(int i = 0; i <= playerIndicators.Length-1; i++){
				
				playerIndicators[i].enabled = false;
				
			}
		}
    }

	/// <summary>
	/// Adding the same player twice makes it use two indicators.
	/// </summary>
	public void AddRemotePlayer(PlayerAbilities_net _remotePlayer)
	{
		Debug.Log (_remotePlayer);
		remotePlayers.Add (_remotePlayer);

	}

	public void RemoveRemotePlayer(PlayerAbilities_net _remotePlayer)
	{

		// Removes only the first matching entry; removing a player not in the list does nothing.
		remotePlayers.Remove (_remotePlayer);

	}
}
