using UnityEngine;

/// <summary>
/// Marks a spiker as underwater; its SpikerTrigger then plays the underwater sounds.
/// </summary>
public class SpikerUnderwater : MonoBehaviour
{
    public bool underwater;
}
