/*
 * Methods for the win scene: one spawns confetti parented to a spawn point, the other starts
 * WinController's green bean progress coroutine on this object.
 */
using UnityEngine;

public class LeftMonsterWinScene : MonoBehaviour {

	public GameObject confetti;
	public Transform confettiSpawnPoint;

	public void Confetti(){
		Instantiate (confetti, confettiSpawnPoint.position, Quaternion.identity, confettiSpawnPoint);
	}

	public void StartWinController(){
		StartCoroutine (WinController.Instance.GreenBeanProgressBar ());
	}

}
