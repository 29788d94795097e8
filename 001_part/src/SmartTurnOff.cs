using UnityEngine;

/// <summary>
/// Turns scenery on or off by x distance to the player and destroys it once the player is far past.
/// </summary>
public class SmartTurnOff : MonoBehaviour {

	public GameObject[] objectsToTurnOn;
	private float distanceToPlayer;
	public float distanceToDeactivate = -20f;
	public float distanceToActivate = 70f;
	private bool objectsActive = true;
	public string objectName;
	private GameObject objectToTurnOn;

	// Use this for initialization
	void Start () {

		// A named child takes priority over the array and the children.
		if (objectName.Length > 0) {

			objectToTurnOn = transform.Find (objectName).gameObject;
		}
	}
	
	// Update is called once per frame
	void Update () {

		//calculate the distance to the player
		distanceToPlayer = transform.position.x - PlayerAbilities.Instance.transform.position.x;

		//the player is far away
		if(distanceToPlayer > distanceToActivate){
			
			//if objects are not false
			if (objectsActive) {

				//deactivate them
				SetObjectsActive (false);
			}

		//the player is near
		}else if (distanceToPlayer > distanceToDeactivate) {

			//if not false
			if (!objectsActive) {
				
				//activate objects 
				SetObjectsActive (true);
			}

		}else{

			// Past the deactivation distance everything is destroyed along with this component,
			// which ends the checks.
			DestroyObjects ();
			Destroy (this);

		}
	}

	void SetObjectsActive(bool active){

		objectsActive = active;

		if (objectToTurnOn) {
			
			objectToTurnOn.SetActive (active);
			return;
		} 

		// An empty array is filled with all children the first time, so later calls use that list.
		if (objectsToTurnOn.Length == 0) { //means that all children should be used

			int index = 0;
			objectsToTurnOn = new GameObject[this.transform.childCount];

			foreach (Transform child in transform) {

				objectsToTurnOn [index] = child.gameObject; //add the game object to the array!
				child.gameObject.SetActive (active);

				index++;
			}
		}else{
			//for each of the game objects
			foreach (GameObject singleObject in objectsToTurnOn) {

				//set it active
				singleObject.SetActive (active);
			}
		}
	}

	void DestroyObjects(){

		//destroy this specific gameObject
		if (objectToTurnOn) {

			Destroy (objectToTurnOn);
			return;
		} 

		//if should destroy them all
		if (objectsToTurnOn.Length == 0) {

			int index = 0;
			objectsToTurnOn = new GameObject[this.transform.childCount];

			foreach (Transform child in transform) {

				objectsToTurnOn [index] = child.gameObject;
				Destroy (child.gameObject);

				index++;
			}
		}else{
			//if destroy array of game objects

			//for each of the game objects
			foreach (GameObject singleObject in objectsToTurnOn) {

				Destroy (singleObject);
			}
		}
	}
}
