/*
 * Drives an enemy that throws dynamite. Each frame it measures how far the player is ahead of the
 * enemy along x, picks a throw interval and a deadly-throw cadence from that distance, and, when
 * armed, starts a coroutine that waits and then fires an animator trigger. Throw, ThrowDeadly and
 * CanThrow are public and not called here, so something outside this class must call them to spawn
 * projectiles and re-arm the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CaravanCowboyDynamite : MonoBehaviour
{
    public GameObject dynamite;
    public GameObject deadlyDynamite;
    public Transform dynamiteSpawnPoint;
    private Animator anim;
    private bool canThrow = true;
    public float defaultThrowTime = 1f;
    public float randomThrowTime = 0.2f;
    
    private int throwCounter = 1;
    private int deadlyDynamiteNumber = 4;
    private bool canThrowDeadlyDynamite = false;

    private float throwTime;
    private float distancePlayerToEnemy;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Positive when the player's x is greater than the enemy's.
        distancePlayerToEnemy = PlayerAbilities.Instance.transform.position.x - Enemy.Instance.transform.position.x;
        ChangeThrowTime();
        if(canThrow == true)
        {
            StartCoroutine(waitAndThrow());
        }
        
    }

    //farther enemy from player, throw medabol more often

    void ChangeThrowTime() 
    {
        // With distance 18 and defaultThrowTime 1, throwTime is about 0.714 and the deadly cadence
        // is 3.
        if(distancePlayerToEnemy > 20)
        {
            throwTime = defaultThrowTime / 2;
            deadlyDynamiteNumber = 1;
        }
        else if(distancePlayerToEnemy > 15)
        {
            throwTime = defaultThrowTime / 1.4f;
            deadlyDynamiteNumber = 3;
        }
        else if (distancePlayerToEnemy > 10)
        {
            throwTime = defaultThrowTime / 1.2f;
            deadlyDynamiteNumber = 4;
        }
        else
        {
            throwTime = defaultThrowTime;
            deadlyDynamiteNumber = 5;
        }
    }

    public void Throw() 
    {
        GameObject dynamiteObject = Instantiate(dynamite, dynamiteSpawnPoint.position, this.transform.rotation);
        // The integer Range excludes its maximum, so the multiplier is from -25 to -6, pushing the
        // dynamite left and slightly upward.
        dynamiteObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(1, Random.Range(0, -0.2f)) * Random.Range(-25, -5), ForceMode2D.Impulse);
        throwCounter++;
        // With a cadence of 3, the counter goes 1→2, then 2→3, which triggers a deadly throw and
        // resets it.
        if(throwCounter >= deadlyDynamiteNumber)
        {
            throwCounter = 1;
            canThrowDeadlyDynamite = true;
            anim.SetTrigger("ThrowDeadly");
        }
    }
    public void ThrowDeadly()
    {
        canThrowDeadlyDynamite = false;
        GameObject dynamiteObject = Instantiate(deadlyDynamite, dynamiteSpawnPoint.position, this.transform.rotation);
        dynamiteObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(1, Random.Range(0, -0.2f)) * Random.Range(-25, -5), ForceMode2D.Impulse);
    }

    IEnumerator waitAndThrow()
    {
        // Stays false until CanThrow runs, so Update cannot stack coroutines.
        canThrow = false;
        // ChangeThrowTime rewrites throwTime every frame, so this random cut does not build up.
        throwTime -= Random.Range(0, randomThrowTime);
        yield return new WaitForSeconds(throwTime);
        if (canThrowDeadlyDynamite)
        {
            anim.SetTrigger("ThrowDeadly");
        }
        else
        {
            anim.SetTrigger("Throw");
        }
    }

    public void CanThrow()
    {
        canThrow = true;
    }
}
