/*
 * Water volume that flips the player's swimming state on each trigger crossing. Entry plays a
 * splash and the underwater loop. Exit, only while the player is alive, plays the leave sound and
 * stops the loop. Both directions read player.swimming, call Underwater with the opposite value
 * and, when bloomEnabled, fade the camera Bloom in or out with ChangeBloom. A howFast other than
 * 999 also calls SpeedUp and passes howFast - 1 to the enemy's SpeedChange, so 1.5 passes 0.5.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class Swim : MonoBehaviour
{
    /// <summary>
    /// 999 means no speed change; any other value is applied on both entry and exit.
    /// </summary>
    public float howFast = 999f;
    /// <summary>
    /// When false, the first entry skips the splash and then sets it true, so only that entry is
    /// silent.
    /// </summary>
    public bool splashSound = true;
    public bool bloomEnabled = true;
    private bool swimming;
    private PlayerAbilities player;
    private WaterSound waterSound;
    // Bloom
    private Bloom bloom;
    private float intensity = 0.35f;
    private float treshhold = -0.05f;
    /// <summary>
    /// SmoothDamp velocity state, kept across frames and across ChangeBloom calls.
    /// </summary>
    private float intensityVel;
    private float tresholdVel;
    private float intensitySmooth = 0.3f;
    private float tresholdSmooth = 0.1f;
    /// <summary>
    /// Set while a fade runs; a ChangeBloom call that finds it set waits one second before starting
    /// its own fade.
    /// </summary>
    private bool bloomIsChanging;
    
    // Start is called before the first frame update
    private void Start()
    {
        GetComponent<PolygonCollider2D>().isTrigger = true;
        player = PlayerAbilities.Instance;
        waterSound = GetComponent<WaterSound>();
        bloom = Camera.main.GetComponent<Bloom>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Rozpyskanie mokre, woda.
            if (splashSound)
                waterSound.JumpIntoWater();
            else
                splashSound = true;

            waterSound.UnderwaterSound();

            swimming = player.swimming;
            if (swimming)
            {
                player.Underwater(false);
                if (bloomEnabled)
                    StartCoroutine(ChangeBloom(0, 0, false));
            }
            else
            {
                player.Underwater(true);
                if (bloomEnabled)
                    StartCoroutine(ChangeBloom(intensity, treshhold, true));
            }

            if (howFast != 999f)
            {
                player.SpeedUp(howFast);
                Enemy.Instance.SpeedChange(howFast - 1);
            }
        }
    }


    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            if (!player.dead)
            {
                waterSound.JumpOutOfWater();
                waterSound.UnderwaterSoundStop();

                swimming = player.swimming;
                if (swimming)
                {
                    player.Underwater(false);
                    if (bloomEnabled)
                        StartCoroutine(ChangeBloom(0, 0, false));
                }
                else
                {
                    player.Underwater(true);
                    if (bloomEnabled)
                    {
                        print("2");
                        StartCoroutine(ChangeBloom(intensity, treshhold, true));
                    }
                }
                if (howFast != 999f)
                {
                    player.SpeedUp(howFast);
                    Enemy.Instance.SpeedChange(howFast - 1);
                }
            }
        }
    }

    /// <summary>
    /// When enabling, intensity and threshold are zeroed and the effect is switched on first, so
    /// the fade rises from zero; when disabling, the effect is switched off after the fade.
    /// </summary>
    public IEnumerator ChangeBloom(float targetIntensity, float targetTreshold, bool enabled)
    {
        if (bloomIsChanging)
        {
            yield return new WaitForSeconds(1);
            bloomIsChanging = false;
        }

        if (!bloomIsChanging)
        {
            bloomIsChanging = true;
            if (enabled)
            {
                bloom.bloomIntensity = 0;
                bloom.bloomThreshold = 0;
                bloom.enabled = true;
            }

            float i = 0;
            // The counter grows by Time.fixedDeltaTime once per frame, so with a fixed step of
            // 0.02 the loop lasts 50 frames at any frame rate.
            while (i < 1)
            {
                float newIntnensity = Mathf.SmoothDamp(bloom.bloomIntensity, targetIntensity, ref intensityVel, intensitySmooth);

                bloom.bloomIntensity = newIntnensity;
                yield return null;
                i += Time.fixedDeltaTime;
            }
            if (!enabled)
                bloom.enabled = false;

            bloomIsChanging = false;
        }
    }

}
