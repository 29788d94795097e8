using UnityEngine;

/// <summary>
/// Shop slot for a playable character that unlocks by gold beans or by green bean purchase.
/// </summary>
public class Doodler : MonoBehaviour {

	// ustawiam skin
	public GameObject skin;
	[HideInInspector]
	public string skinName;
	public int price;
	public int starsToUnlock = 1;
	public bool inDemo = true;
	public bool unlockedOnlyByStars;
	public string doodlerName;
	public string nazwaRobocza;
	public bool	unlocked;
	// tutaj w game object trzymany ma byc odblokowany doodler;
	private GameObject doodler;
	[HideInInspector]
	public bool notification;


	public void SetUpDoodler(){
		// pobieram nazwe doodleru
		skinName = skin.name;

		// Characters not in the demo are never unlocked here.
		if (inDemo) {
			if (Saver.Instance.LoadDoodler (skinName)) {
				// doodler jest juz odblokowany, wyswietlam go
				doodler = Instantiate (skin, transform.position, Quaternion.identity);
				doodler.transform.parent = transform;
				 // tutaj zwiekszam rozmiar doodlerkow, w przyszlosci moze to bedzie trzeba zmienic, wiec lepiej zrobic to w ten sposob niz zmienia sie juz w prefabrykacie
				doodler.transform.localScale *= 1.2f;
				unlocked = true;
				Debug.Log ("doodler: " + skinName + " byl juz odblokowany");
			} else if (PointsAndStarsCotroller.Instance.goldBeans >= starsToUnlock && unlockedOnlyByStars) {
				doodler = Instantiate (skin, transform.position, Quaternion.identity);
				doodler.transform.parent = transform;
				doodler.transform.localScale *= 1.2f;
				unlocked = true;
				Debug.Log ("doodler: " + skinName + " zostal teraz odblokowany");
				Saver.Instance.FindDoodler (skinName);
			} else {
				unlocked = false;
			}
		} else {
			unlocked = false;
		}
	}

	public void CheckIfUnlocked(){

			// Checks Saver's goldBeans, whereas SetUpDoodler reads PointsAndStarsCotroller.
			if (unlockedOnlyByStars && inDemo && !unlocked && Saver.Instance.goldBeans >= starsToUnlock) {
				doodler = Instantiate (skin, transform.position, Quaternion.identity);
				doodler.transform.parent = transform;
				doodler.transform.localScale *= 1.2f;
				unlocked = true;
				Debug.Log ("doodler: " + skinName + " zostal teraz odblokowany");
				// dodaje do achievementow
				if (SteamAchivements.Instance) {
					SteamAchivements.Instance.AddSteamStat (SteamAchivements.StatId.STEAM_STATS_ID, 1);
				}

				DoodlersController.Instance.TurnOffMiniaturePrice(this);
				// szukam doodlerka w saverze, zeby zobaczyl ze jest odblokowany??
				Saver.Instance.FindDoodler (skinName);
			}

	}

	/// <summary>
	/// Already unlocked characters are never affordable, so they cannot be bought twice.
	/// </summary>
	public bool Afford(){
		if (PointsAndStarsCotroller.Instance.greenBeans >= price && !unlocked) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Unlock is saved right away; bean deduction happens elsewhere.
	/// </summary>
	public void UnlockDoodler(){
		unlocked = true;
		doodler = Instantiate (skin, transform.position, Quaternion.identity);
		doodler.transform.parent = transform;

		Saver.Instance.FindDoodler (skinName);
		Saver.Instance.SaveDoodlers ();

		doodler.GetComponent<PlayerSkinSounds>().PlaySound("happy");
		// dodaje do achievementow
		if (SteamAchivements.Instance) {
			SteamAchivements.Instance.AddSteamStat (SteamAchivements.StatId.STEAM_STATS_ID, 1);
		}
	}

	/// <summary>
	/// Needs an unlocked doodler instance; before that doodler is null.
	/// </summary>
	public void HappyDoodler(){
		// bedzie animacja happy
		doodler.GetComponent<Animator> ().SetTrigger ("happy");
		// i dzwiek szczesliwości
		doodler.GetComponent<PlayerSkinSounds>().PlaySound("happy");
	}

	public void DoodlerWave(){
		doodler.GetComponent<Animator> ().SetTrigger ("bonus");
	}
}
