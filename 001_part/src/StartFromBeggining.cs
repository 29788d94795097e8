/*
 * Fades the screen, then after 0.8 s of real time asks GameControler to load from the beginning.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StartFromBeggining : MonoBehaviour {

	public void StartFromBeg(){

		FadeScreen.Instance.FadeIn ();
		StartCoroutine (WaitAndLoadLevel ());
	}

	IEnumerator WaitAndLoadLevel(){
		// A real-time wait still ends while timeScale is 0, for example when the game is paused.
		yield return new WaitForSecondsRealtime (0.8f);

		GameControler.Instance.LoadSceneFromBeggining ();

	}
}
