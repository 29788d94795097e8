/*
 * Aims a gun arm at the player and fires on a cycle driven by animation. Update recomputes the
 * shot interval from the player-to-enemy gap, turns the arm while setAngle is on, and starts
 * WaitAndShoot when canShoot is set; that coroutine triggers the Shoot animation, whose events
 * call StopAngle to lock the aim and CanShoot to allow the next cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CaravanCowboy : MonoBehaviour
{
    public GameObject bullet;
    public Transform barell;

    Animator anim;

    public GameObject armWithGun;
    Transform player;
    Vector2 direction;
    bool canShoot = true;
    bool setAngle = true;

    float shootTime;
    bool alwaysAim;

    float distancePlayerToEnemy;

    //how fast cowboy aims to the player
    float handSpeed = 2f;
    public float defaultShootTime = 1f;
    public float randomShootTime = 0.2f;

    private void Start()
    {
        anim = GetComponent<Animator>();
        player = PlayerAbilities.Instance.transform;
    }

    private void Update()
    {
        distancePlayerToEnemy = PlayerAbilities.Instance.transform.position.x - Enemy.Instance.transform.position.x;
        ChangeShootTime();

        if (setAngle)
        {
            SetAngle();
        }
        if (canShoot)
        {
            StartCoroutine(WaitAndShoot());
        }
    }

    void ChangeShootTime()//if player is near the enemy cowboy shoots faster
    {
        if (distancePlayerToEnemy > 20f)
        {
            shootTime = defaultShootTime / 2;
            // Only when the player is more than 20 ahead of the enemy does the arm keep tracking
            // through the shot animation.
            alwaysAim = true;
        }
        else if (distancePlayerToEnemy > 15f)
        {
            shootTime = defaultShootTime / 1.5f;
            alwaysAim = false;
        }
        else if (distancePlayerToEnemy > 10f)
        {
            shootTime = defaultShootTime / 1.2f;
            alwaysAim = false;
        }
        else
        {
            shootTime = defaultShootTime;
            alwaysAim = false;
        }
    }

    public void Shoot()
    {
        GameObject newBullet = Instantiate(bullet, barell.position, armWithGun.transform.rotation);//instantiate new bullet in workd space
        // The bullet gets the exact aim direction, while its rotation comes from the arm, which
        // may still be turning.
        newBullet.GetComponent<CaravanCowBoyBullet>().direction = direction;
    }

    IEnumerator WaitAndShoot()
    {
        canShoot = false;
        // Update resets shootTime every frame, so this random cut of up to randomShootTime applies
        // to one wait only.
        shootTime -= Random.Range(0f, randomShootTime);
        yield return new WaitForSeconds(shootTime);
        anim.SetTrigger("Shoot");
    }

    public void StopAngle()//called from animation at  a time to lock the angle of the arm
    {
        if (!alwaysAim)
        {
            setAngle = false;
        }
    }

    //called from animation at the end of animation
    public void CanShoot()
    {
        canShoot = true;
        setAngle = true;
    }

    void SetAngle()
    {
        Vector3 difference = player.position - armWithGun.transform.position;

        float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
        Quaternion newRotation = Quaternion.AngleAxis(rotationZ, Vector3.forward);
        armWithGun.transform.rotation = Quaternion.Slerp(armWithGun.transform.rotation, newRotation, Time.deltaTime * handSpeed);
        // Built from the target angle, not the slerped arm: a difference of (3, 3) gives 45
        // degrees and a direction of about (0.71, 0.71).
        direction = Quaternion.AngleAxis(rotationZ, Vector3.forward) * Vector3.right;
    }
}
