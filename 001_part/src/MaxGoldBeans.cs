/*
 * Shows this object only while the saved gold bean count equals the maximum.
 */
using UnityEngine;

public class MaxGoldBeans : MonoBehaviour {

	// Use this for initialization
	void Start () {
		CheckIfMaxGoldBeans ();
	}
	
	public void CheckIfMaxGoldBeans () {
		gameObject.SetActive (Saver.Instance.goldBeans == PointsAndStarsCotroller.MaxGoldBeansCount);
	}
}
