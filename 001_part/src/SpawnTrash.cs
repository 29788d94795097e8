/*
 * The first time the player enters the trigger, spawns a short run of trash prefabs at this
 * position with random rotations, using the given sorting layer, order and colour. A random pause
 * separates each spawn.
 */
using UnityEngine;
using System.Collections;

public class SpawnTrash : MonoBehaviour {

	public GameObject[] trash;
	public float posZ;
	public string sortingLayer;
	public int sortingLayerNumber;
	public Color color;
	private bool spawned = false;

	void OnTriggerEnter2D(Collider2D collision){

		if (collision.CompareTag ("Player") && !spawned) {
			spawned = true;
			StartCoroutine (Spawn ());
		} 
	}

	public IEnumerator Spawn(){

		int startTrashNumber = Random.Range (0, trash.Length);
		// The integer Range excludes its upper bound, so between 1 and 4 pieces are spawned.
		int howManyTrash = Random.Range (1, 5);

		// Spawning stops at the end of the array. Example: with 5 prefabs and a start index of 3,
		// at most 2 pieces spawn even if howManyTrash is 4.
		for (int i = startTrashNumber; i < trash.Length; i++) {
			
			var singleTrash = Instantiate (trash [i], new Vector3 (transform.position.x, transform.position.y, posZ), Quaternion.Euler (0f, 0f, Random.Range (0f, 360f)));
			var trashSprite = singleTrash.GetComponent<SpriteRenderer> ();
			trashSprite.sortingLayerName = sortingLayer;
			trashSprite.sortingOrder = sortingLayerNumber;
			trashSprite.color = color;

			yield return new WaitForSeconds (Random.Range (0f, 1.5f));

			howManyTrash--;
			if (howManyTrash == 0) {break;}
		}
	}
}
