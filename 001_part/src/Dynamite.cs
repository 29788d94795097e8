/*
 * Spins thrown dynamite and then blows it up. FixedUpdate applies a torque that starts at 25 and
 * drops by one each physics step, until the torque goes negative or the object hits something.
 * Explode spawns one of two explosion prefabs and removes the dynamite.
 */
using UnityEngine;

public class Dynamite : MonoBehaviour
{

    public GameObject explosion;
    public GameObject deadlyExplosion;
    Rigidbody2D rbody;
    public bool deadly;

    float torque = 25f;
    bool spinning = true;
    // Start is called before the first frame update
    void Start()
    {
        rbody = this.GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        if (spinning)
        {
            rbody.AddTorque(torque);
            // The check follows AddTorque, so the values 25 down to 0 and then -1 are applied, 27
            // steps in all, before spinning ends.
            if (torque < 0)
            {
                spinning = false;
            }
            else
            {
                torque--;
            }
        }
    }
    /// <summary>
    /// Any collision stops the spin, even if torque is still positive.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        spinning = false;
    }

    public void Explode()
    {
        GameObject expl;
        if (deadly)
        {
            expl = Instantiate(deadlyExplosion, transform.position, transform.rotation);
        }
        else
        {
            expl = Instantiate(explosion, transform.position, transform.rotation);
        }
        // Whichever prefab was spawned must carry a TntExplosion component; the flag is set on the
        // new instance.
        expl.GetComponent<TntExplosion>().destroyCrates = true;
        Destroy(this.gameObject);
    }
}
