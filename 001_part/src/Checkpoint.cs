/*
 * Turns a level checkpoint into a restart point: Start sets its active or inactive look from
 * GameControler.Instance.startFromCheckpoint and places a heart behind it. The first time the
 * Player enters its trigger, it becomes the new restart point. If that touch comes more than one
 * second after level load, it also plays a sound, grants a life or removes the heart, saves green
 * beans and may pull the Enemy closer. An earlier touch only activates it and puts the Enemy 17
 * units behind the player.
 */
using UnityEngine;
using UnityEngine.UI;

public class Checkpoint : MonoBehaviour {
	public int checkpointNumber;
	public GameObject checkpointActive;
	public GameObject checkpointNotActive;
	private AudioSource audioSource;
	public AudioClip[] cpClip;

	private GameObject player;
	private GameObject enemy;

	public GameObject thingsToShow;
	private GameObject heart;
	public GameObject spawnPoint;

	void Awake (){
		// Overwrites any inspector value with the child named "SpawnPoint", which must exist.
		spawnPoint = transform.Find ("SpawnPoint").gameObject;

	}

	void Start () {
		GetComponent<BoxCollider2D> ().isTrigger = true;
		audioSource = GetComponent<AudioSource> ();
		enemy = GameObject.FindGameObjectWithTag ("Enemy");
		Transform 	activeTransform = transform.Find ("Active").GetComponent<Transform> ();

		heart = (GameObject)Resources.Load("Heart", typeof(GameObject));
		heart = Instantiate (heart, activeTransform.position, Quaternion.identity);

		SpriteRenderer heartSpriteRend = heart.GetComponentInChildren<SpriteRenderer> ();
		SpriteRenderer checkpointSpriteRend = GetComponentInChildren<SpriteRenderer> ();

		heartSpriteRend.sortingLayerID = checkpointSpriteRend.sortingLayerID;
		// Same sorting layer, 50 orders lower, so the heart is drawn behind the checkpoint sprite.
		heartSpriteRend.sortingOrder = checkpointSpriteRend.sortingOrder -50;
		// Child 0 of the heart stays off until the player reaches this checkpoint.
		heart.transform.GetChild (0).gameObject.SetActive (false);

		// tu sprawdzam co mam zrobic z checkpointami, czy je wlaczyc ozdoby na nich czy nie
		switch(GameControler.Instance.startFromCheckpoint){
			// A value of 0 leaves every checkpoint inactive. For 1 to 3, only the checkpoint with
			// the same number shows as active, together with its thingsToShow. Other values match
			// no case and leave the scene's state unchanged.
			case 0:{
				checkpointActive.SetActive (false);
				checkpointNotActive.SetActive (true);
				// tutaj jest wylaczanie wszystkich wyswietlanych przedmiotow
				if (thingsToShow) {
					thingsToShow.SetActive(false);
				}
				break;
			}
			case 1:{
				if(checkpointNumber == 1){
					if (thingsToShow) {
						thingsToShow.SetActive(true);
					}
					checkpointActive.SetActive (true);
					checkpointNotActive.SetActive (false);
				}
				else{
					if (thingsToShow) {
						thingsToShow.SetActive(false);
					}
					checkpointActive.SetActive (false);
					checkpointNotActive.SetActive (true);
				}
				break;
			}
			case 2:{
				if(checkpointNumber == 2){
					if (thingsToShow) {
						thingsToShow.SetActive(true);
					}
					checkpointActive.SetActive (true);
					checkpointNotActive.SetActive (false);
				}
				else{
					if (thingsToShow) {
						thingsToShow.SetActive(false);
					}
					checkpointActive.SetActive (false);
					checkpointNotActive.SetActive (true);
				}
				break;
			}
			case 3:{
				if(checkpointNumber == 3){
					if (thingsToShow) {
						thingsToShow.SetActive(true);
					}
					checkpointActive.SetActive (true);
					checkpointNotActive.SetActive (false);
				}
				else{
					if (thingsToShow) {
						thingsToShow.SetActive(false);
					}
					checkpointActive.SetActive (false);
					checkpointNotActive.SetActive (true);
				}
				break;
			}
		}

	}

	void OnTriggerEnter2D (Collider2D other){
		if (other.gameObject.tag == "Player") {

			player = other.gameObject;
			// Disabling the collider makes this run once per checkpoint per level load.
			GetComponent<BoxCollider2D>().enabled = false;
			// Touches in the first second after load skip the heart, the extra life and the bean
			// saving.
			if(Time.timeSinceLevelLoad > 1.0f){
				GetComponent<BoxCollider2D>().enabled = false;
				ActivateCheckpoint();

				heart.transform.GetChild(0).gameObject.SetActive(true); // efekt otwarcia serduszka

				if(GameControler.Instance.lifes < Saver.Instance.maxLifes){
					// dodaje zycie
					GameControler.Instance.AddHeart();
				}
				else{
					// niszcze serduszko, bo mam max serduszek
					Destroy(heart);
				}

				GameControler.Instance.startFromCheckpoint = checkpointNumber;
				GameControler.Instance.SaveGreenBeansOnCheckpoint();
				// sprawdzam czy jest wystarczajaco daleko zeby nie robic komunikatu, ze zaraz zginiesz
				if(player.transform.position.x - enemy.transform.position.x > 15.0f ){
					enemy.transform.position = new Vector3(player.transform.position.x - 20.0f, enemy.transform.position.y, enemy.transform.position.z);
				}

			}
			else{
				// Nie daje punktow za uruchomienie checkpointa na starcie gry, zeby nie bylo ze jeszcze za darmo dajemy
				GetComponent<BoxCollider2D>().enabled = false;
				ActivateCheckpoint();
				GameControler.Instance.startFromCheckpoint = checkpointNumber;
				// Here the enemy also takes the player's y, whereas the branch above keeps the
				// enemy's own y.
				enemy.transform.position = new Vector3(player.transform.position.x - 17.0f, player.transform.position.y, enemy.transform.position.z);

			}

		}
	}

	public void ActivateCheckpoint(){
		// Integer Random.Range excludes the upper bound, so any index of cpClip can be picked. The
		// array must hold at least one clip.
		int rand = UnityEngine.Random.Range (0, cpClip.Length);
		audioSource.clip = cpClip [rand];
		audioSource.Play ();
		checkpointActive.SetActive (true);
		checkpointNotActive.SetActive (false);
	}
}
