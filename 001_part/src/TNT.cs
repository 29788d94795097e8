/*
 * Explodes when the player or an explosion touches its trigger: it destroys the tnt object, spawns
 * the explosion prefab here and passes instantKill on, so explosions can chain into other TNT.
 */
using UnityEngine;

public class TNT : MonoBehaviour
{
    public GameObject explosion;
    public GameObject tnt;
    public bool instantKill;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") || collision.CompareTag("Explosion"))
        {
            Explode();
        }
    }

    public void Explode()
    {
        Destroy(tnt);
        GameObject _explosion = Instantiate(explosion, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.identity);
        _explosion.GetComponent<TntExplosion>().instantKill = instantKill;
    }
}
