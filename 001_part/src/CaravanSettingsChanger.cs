/*
 * When the player enters, copies its timing values to the shooting cowboy, the dynamite cowboy and
 * the caravan, then destroys itself so it applies once. Zero means keep the current setting, so
 * defaultSpawnTime and randomTime left at their default of zero change nothing.
 */
using UnityEngine;

public class CaravanSettingsChanger : MonoBehaviour
{
    public CaravanCowboy shootingCowboy;
    public CaravanCowboyDynamite dynamiteCowboy;
    public Caravan caravan;

    [Space]
    public float defaultShootTime = 1f;
    public float randomShootTime = 0.2f;
    [Space]
    public float defaultThrowTime = 1f;
    public float randomThrowTime = 0.2f;
    [Space]
    public float defaultSpawnTime;
    public float randomTime;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            if(defaultShootTime != 0)
                shootingCowboy.defaultShootTime = defaultShootTime;
            if(randomShootTime != 0)
                shootingCowboy.randomShootTime = randomShootTime;

            if(defaultThrowTime != 0)
                dynamiteCowboy.defaultThrowTime = defaultThrowTime;
            if (randomThrowTime != 0)
                dynamiteCowboy.randomThrowTime = randomThrowTime;
            
            if(defaultSpawnTime != 0)
                caravan.defaultSpawnTime = defaultSpawnTime;
            if (randomTime != 0)
                caravan.randomTime = randomTime;

            Destroy(gameObject);
        }
    }
}
