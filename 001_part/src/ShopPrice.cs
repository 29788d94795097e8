using UnityEngine;

/// <summary>
/// A price asset shared by shop items.
/// </summary>
public class ShopPrice : ScriptableObject {

	public int value;
}
