using UnityEngine;

/// <summary>
/// The shop's gold bean offer; it has nothing left to sell once the player holds every gold bean.
/// </summary>
public class GoldBeanInShop : MonoBehaviour {

	public static GoldBeanInShop Instance;

	public bool AllBeanBought{
		get {return Saver.Instance.goldBeans >= PointsAndStarsCotroller.MaxGoldBeansCount;}
	}

	void Awake(){
		Instance = this;
	}
}
