using UnityEngine;

/// <summary>
/// Creature that an ElectricFish can shock.
/// </summary>
public class Soplowiec16 : MonoBehaviour
{
    public void KillSoplowiec()
    {
        GetComponent<Animator>().SetTrigger("dead");
    }
}
