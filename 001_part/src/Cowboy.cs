/*
 * Shoots the bullet prefab from the barrel again and again once StartCowboy is called. Each shot
 * plays the "Shoot" trigger and gives the new CowboyBullet this cowboy's speeds.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Cowboy that waits until its CowboyTrigger starts it, then shoots a CowboyBullet every shootTime
/// seconds.
/// </summary>
public class Cowboy : MonoBehaviour
{
    public GameObject bullet;
    public Transform barell;
    public float shootTime = 1f;
    public float bulletSpeed = -15f;
    public float bulletSpeedY;

    Animator anim;

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    public void StartCowboy()
    {
        StartCoroutine(Shooting());
    }

    IEnumerator Shooting()
    {
        // The loop only ends when the coroutine is stopped or the cowboy is destroyed. Each
        // StartCowboy call starts one more loop of its own.
        while (true)
        {
            anim.SetTrigger("Shoot");
            GameObject newBullet = Instantiate(bullet, barell.position, Quaternion.identity);
            CowboyBullet cowboyBullet = newBullet.GetComponent<CowboyBullet>();
            // These assignments replace whatever speeds the bullet prefab's CowboyBullet carried.
            cowboyBullet.speed = bulletSpeed;
            cowboyBullet.speedY = bulletSpeedY;
            yield return new WaitForSeconds(shootTime);
        }
    }
}
