/*
 * Keeps one ScoreCollector per scene, reachable through Instance, and flies collected bonuses
 * toward on-screen counters. Awake enforces the single instance, looks up the booster controller
 * and the loose screen, and takes the life count from Saver when one exists. Start finds the coin
 * and match target points under the main camera's first child. CollectBonus then moves a bonus
 * toward the matching point each frame with SmoothDamp and calls its Shrink at the end.
 */
using UnityEngine;
using System.Collections;

public class ScoreCollector: MonoBehaviour {

	public static ScoreCollector Instance {
		get { 
			return instance;
		}
	}

	void Awake(){ 

		// A second copy destroys its whole GameObject and returns before it can overwrite instance
		// or do any lookups.
		if (instance != null && instance != this) {
			
			Destroy (gameObject);
			return;
		}
		instance = this;

		boosterController = GameObject.Find ("BoosterController").GetComponent<BoostersController>();
		loose = GameObject.Find ("LooseGui");

		// When no Saver exists, lifes keeps its default of 3.
		if (Saver.Instance) {
			
			lifes = Saver.Instance.maxLifes;
		}
	}

	void Start(){
		
		// CollectBonus depends on these points; if a child named "Coin" or "Match" is missing,
		// that target is null.
		collectCoinsPoint = GameObject.FindGameObjectWithTag ("MainCamera").transform.GetChild(0).Find("Coin");
		collectMatchesPoint = GameObject.FindGameObjectWithTag ("MainCamera").transform.GetChild(0).Find("Match");

		if (!collectMatchesPoint) {
			
			Debug.Log ("dodaj punt do ktorego daza zapalki, ciulu");
		}
	}

	private static ScoreCollector instance = null;
	private GameObject loose;
	private BoostersController boosterController;

	private int lifes = 3;
	private int coinsCollected = 0;
	private int allCoinsOnLevel = 0;
	private Transform collectCoinsPoint;
	private Transform collectMatchesPoint;
	private bool dead;
	private float smoothTime = 0.15f;

	public void AddHeart(){

	}

	public void AddMatch(){


	}

	IEnumerator WaitAndLoadLevelAfterTutorial(){

		yield return new WaitForSeconds (3f);
		Application.LoadLevel ("1");

	}

	IEnumerator WaitAndLoadWinLevel(){

		yield return new WaitForSeconds (3f);
		Application.LoadLevel ("win");

	}

	public IEnumerator CollectBonus(GameObject bonus){

		Transform target;

		// Box and big box bonuses fly to the coin point; a bonus with any other tag flies to the
		// match point.
		if (bonus.tag == "BigBoxBonus" || bonus.tag == "BoxBonus") {
			
			target = collectCoinsPoint;
		} else {
			
			target = collectMatchesPoint;
		} 

		float newPositionX = bonus.transform.position.x;
		float newPositionY = bonus.transform.position.y;
		float timer = 0f;
		// SmoothDamp velocities, kept per bonus.
		float velocityX = 0;
		float velocityY = 0;

		// The flight ends within 2 units of the counter, or after 0.5 s.
		while ((Mathf.Abs (newPositionX - target.transform.position.x) > 2f || Mathf.Abs (newPositionY - target.transform.position.y) > 2f) && timer < 0.5f) {

			// Each step starts from the bonus's current position, so anything else that moves the
			// bonus is taken into account.
			newPositionX = Mathf.SmoothDamp (bonus.transform.position.x, target.transform.position.x, ref velocityX, smoothTime);
			newPositionY = Mathf.SmoothDamp (bonus.transform.position.y, target.transform.position.y, ref velocityY, smoothTime);

			bonus.transform.position = new Vector3 (newPositionX, newPositionY, bonus.transform.position.z);

			timer += Time.deltaTime;
			yield return null;		
		}

		// Shrink runs whether the bonus reached the counter or the time ran out.
		bonus.GetComponent<BonusScript> ().Shrink ();
	}

} //class
