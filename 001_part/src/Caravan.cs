/*
 * Drives a caravan that runs ahead of the player and drops obstacles from spawnPoint. Each physics
 * step reads the player's speed and the player-to-enemy gap, picks a spawn interval, adjusts
 * caravanaSpeed to stay about targetDistanceToPlayer ahead, and sets the wheel animation from that
 * speed. Spawning starts only while the rigidbody moves right faster than 3, and isSpawning blocks
 * new spawns until Wait has run its interval.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Caravan : MonoBehaviour
{
    float playerSpeed;
    float caravanaSpeed;
    float smoothVelocityX;
    float distanceToPlayer;

    public float smoothTime = 0.5f;
    public float targetDistanceToPlayer = 30f;
    public float maxDistanceToPlayer = 30f;
    [HideInInspector]
    public bool startSpawning = true;

    float distancePlayerToEnemy;

    Rigidbody2D rbody;
    Animator anim;

    public Transform spawnPoint;

    bool moving = true;

    bool isSpawning;
    bool multipleSpawning;
    public GameObject[] obstacles;

    public float defaultSpawnTime = 1f;
    public bool randomSpawnTime = true;
    float spawnTime;
    public float randomTime = 0.5f;

    private void Start()
    {
        rbody = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
    }

    void FixedUpdate()
    {
        playerSpeed = PlayerAbilities.Instance.rigidbody2d.velocity.x;
        distanceToPlayer = transform.position.x - PlayerAbilities.Instance.transform.position.x;
        // Needs both PlayerAbilities.Instance and Enemy.Instance to exist on every step.
        distancePlayerToEnemy = PlayerAbilities.Instance.transform.position.x - Enemy.Instance.transform.position.x;
        ChangeSpawnTime();

        if (moving)
        {
            ChangeCaravanaSpeed();
        }
        anim.SetFloat("wheelSpeed", caravanaSpeed / 10);//animate wheels depending on the caravana speed

        if (!isSpawning)
        {
            if (rbody.velocity.x > 3f)
            {
                isSpawning = true;
                SpawnObstacles();
                StartCoroutine(Wait());
            }
        }
    }

    void ChangeSpawnTime()//change the spawn time depending on the distance between player and enemy
    {
        // The farther the player is ahead of the enemy, the shorter the interval: with
        // defaultSpawnTime 1, a gap of 18 gives about 0.67 seconds.
        if (distancePlayerToEnemy > 20f)
        {
            spawnTime = defaultSpawnTime / 2;
        }
        else if (distancePlayerToEnemy > 15f)
        {
            spawnTime = defaultSpawnTime / 1.5f;
        }
        else if (distancePlayerToEnemy > 10f)
        {
            spawnTime = defaultSpawnTime / 1.2f;
        }
        else
        {
            spawnTime = defaultSpawnTime;
        }
    }

    void ChangeCaravanaSpeed()
    {
        if(distanceToPlayer > targetDistanceToPlayer)//too far away from the player
        {
            // With the default of 30 for both limits, any distance over 30 takes this branch;
            // moving stays false until WaitForPlayer ends, so only one waiting coroutine runs at a
            // time.
            if (distanceToPlayer > maxDistanceToPlayer)//too far
            {
                moving = false;
                StartCoroutine(WaitForPlayer());
            }
            else//not too far
            {
                caravanaSpeed = Mathf.SmoothDamp(rbody.velocity.x, playerSpeed - 3 , ref smoothVelocityX, smoothTime);
                // Floor of 4 so the caravan does not slow below that while letting the player
                // catch up.
                if (caravanaSpeed <= 4f)
                {
                    caravanaSpeed = 4f;
                }
            }
        }
        else if (distanceToPlayer < targetDistanceToPlayer)//too close to the player
        {
            // Pulls ahead harder, at player speed plus 15, while the player is well clear of the
            // enemy.
            if (distancePlayerToEnemy > 10f)//if player isn't near enemy
            {
                caravanaSpeed = Mathf.SmoothDamp(rbody.velocity.x, playerSpeed + 15, ref smoothVelocityX, smoothTime);
            }
            else//if player near enemy
            {
                caravanaSpeed = Mathf.SmoothDamp(rbody.velocity.x, playerSpeed + 3, ref smoothVelocityX, smoothTime);
            }            
        }
        else//if caravana is where it le at
        {
            caravanaSpeed = playerSpeed;
        }
    }

    void SpawnObstacles()
    {
        // Random.value above 0.6 gives a single obstacle, so about 40 percent of spawns are single
        // and 60 percent are bursts.
        bool spawnObstacle = Random.value > 0.6f;
        if (spawnObstacle)//if spawn one obstacle
        {
            Instantiate(obstacles[Random.Range(0, obstacles.Length)], spawnPoint.position, Quaternion.identity);
        }
        else//if spawn multiple obstacles
        {
            multipleSpawning = true;
            StartCoroutine(MultipleSpawns());
        }
    }

    IEnumerator MultipleSpawns()//multiple spawn obstacles
    {
        // The int overload returns 2 or 3, and the inclusive loop spawns one more, so a burst is 3
        // or 4 obstacles 0.1 seconds apart.
        float howManySpawns = Random.Range(2, 4);

        for (int i = 0; i <= howManySpawns; i++)
        {
            Instantiate(obstacles[Random.Range(0, obstacles.Length)], spawnPoint.position, Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
        }
        multipleSpawning = false;
    }

    IEnumerator Wait()//waiting until next spawn
    {
        if (randomSpawnTime)
        {
            // Shortens the interval by up to randomTime; spawnTime was recomputed this step, so
            // cuts do not pile up. Example: 0.67 with randomTime 0.5 becomes between about 0.17
            // and 0.67.
            float randomSpawnTimeUntill = Random.Range(-randomTime, 0);
            spawnTime += randomSpawnTimeUntill;
        }
        yield return new WaitForSeconds(spawnTime);
        isSpawning = false;
    }

    IEnumerator WaitForPlayer()//stop moving until player is close
    {
        while (distanceToPlayer > targetDistanceToPlayer)
        {
            caravanaSpeed = 0;
            yield return null;
        }
        moving = true;
    }

    void Move()//move caravana with velocity
    {
        rbody.velocity = new Vector2(caravanaSpeed, rbody.velocity.y);
    }
}//Caravana speed & obsticle spawning---------
