using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop offer that shows its bean amount and price and adds the beans when bought.
/// </summary>
public class ChooseOffer : MonoBehaviour {

	// w panelu jest gui tekst wyswietlajacy zielone fasolki
	public Text pointsGUI;
	public Text cashGUI;
	// kwota zielonych fasolek
	public int points;
	// cena oferty
	public float cash;

	public GameObject pointsAndStarsCotroller;
	// Use this for initialization
	void Start () {
		// ustawiam gui tekst na wartosc
		pointsGUI.text = points.ToString();
		cashGUI.text = cash.ToString ();

	}

	public void AddPoints(){
		pointsAndStarsCotroller.GetComponent<PointsAndStarsCotroller>().AddPoints(points);
	}
}
