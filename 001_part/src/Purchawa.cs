using UnityEngine;

/// <summary>
/// Mushroom; its child PurchawaTrigger reads deadly.
/// </summary>
public class Purchawa : MonoBehaviour
{
    public bool deadly;
}
