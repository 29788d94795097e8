/*
 * Acts as a one-time trigger pickup: when a player or remote player enters it, it either switches
 * the player to ghost and raises player and enemy speed, or ends ghost and restores default speed.
 */
using UnityEngine;

public class Fly : MonoBehaviour
{
    public bool giveBoostOnStart = false;
    public float howFast = 19.8f;
    public bool ghostOrNotGhost = true; //true = ghost|| false = NOT ghost

    void Start()
    {
        gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "RemotePlayer")
        {
            // Disabled first so further overlaps cannot fire this pickup again.
            GetComponent<BoxCollider2D>().enabled = false;
            PlayerAbilities pl = other.gameObject.GetComponent<PlayerAbilities>();

            if (ghostOrNotGhost)
            {
                pl.Ghost(giveBoostOnStart);

                // A howFast of exactly 999 skips both speed changes.
                if (howFast != 999)
                {
                    pl.SpeedUp(howFast);   
                    // The enemy runs 2 slower than the player, e.g. 19.8 gives 17.8.
                    Enemy.Instance.SpeedChange(howFast - 2);
                }
            }
            else
            {
                pl.NotGhost();
                pl.SlowDown(pl.playerSpeedDefault);
                Enemy.Instance.SpeedChange(999f);
            }
        }
    }
}
