/*
 * Shows a warning animation while the player's x minus the enemy's x is below
 * animationStartDistance and slow-enemy boosters remain, pacing the animation and its sounds by
 * that gap.
 */
using UnityEngine;

public class StunningFartsWarning : MonoBehaviour
{
    public static bool EnableWarning;

    Animator anim;
    AudioSource[] audioSources;
    float enemyDistance;
    public float animationStartDistance = 7f;

    void OnEnable()
    {
        anim = GetComponent<Animator>();
        audioSources = GetComponents<AudioSource>();
    }

    void Update()
    {
        enemyDistance = PlayerAbilities.Instance.transform.position.x - Enemy.Instance.transform.position.x;
        bool enemyIsNear = enemyDistance < animationStartDistance;

        // Latches true once the enemy is out of range; nothing in this class sets it back to
        // false.
        if (!EnableWarning)
            EnableWarning = !enemyIsNear;
        
        if (EnableWarning && enemyIsNear && BoostersController.Instance.slowEnemyAmount > 0)
        {
            anim.SetBool("StunningFartsWarning", true);
            SetAnimationSpeedAndSound();
        }
        else
        {
            anim.SetBool("StunningFartsWarning", false);
        }
    }

    public void SetAnimationSpeedAndSound()
    {
        float speed;

        // With the default 7, a gap of 5 gives half speed and volume, and a gap of 2 gives full.
        if (enemyDistance > (animationStartDistance / 2))
            speed = 0.5f;
        else
            speed = 1;
        anim.SetFloat("stunningFartsSpeed", speed);

        foreach (AudioSource audio in audioSources)
        {
            audio.volume = speed;
        }
    }
}
