using UnityEngine;

public class Crate : MonoBehaviour
{
    public int chanceToSpawnMatches;
    public GameObject matches;

    private bool crateStatic;

    /// <summary>
    /// Negative by default: the crate freezes once it lies 20 units behind the player, e.g. crate
    /// at x=5 and player at x=26 gives -21.
    /// </summary>
    public float distanceToSwitchTostatic = -20;

    private void Update()
    {
        if (!crateStatic)
        {
            float distance = transform.position.x - PlayerAbilities.Instance.transform.position.x;
            if (distance < distanceToSwitchTostatic)
            {
                // Kinematic stops physics on crates left behind; the flag makes this happen only
                // once.
                GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
                crateStatic = true;
            }
        }
    }


    private void OnDestroy()
    {
        // Range(0, 100) gives 0..99, so chanceToSpawnMatches reads as a percentage; 0 never spawns
        // and 100 or more always does. Nothing spawns while the scene itself is unloading.
        int spawn = Random.Range(0, 100);
        if (spawn< chanceToSpawnMatches && gameObject.scene.isLoaded)
        {
            Instantiate(matches, transform.position, Quaternion.identity);
        }
    }
}
