/*
 * When random is set, Start gives the sibling WavySprite a wave frequency, force and speed, each
 * drawn between its inspector min and max. It also stretches the object's height and mirrors about
 * half of the objects.
 */
using UnityEngine;

public class WavySpriteRandom : MonoBehaviour
{
    WavySprite wavySprite;

    public bool random = true;

    [Header("Wave Frequency")]
    public float waveFrequencyMin = 0.3f;
    public float waveFrequencyMax = 0.5f;
    [Header("Wave Force")]
    public float waveForceMin = 0.17f;
    public float waveForceMax = 0.25f;
    [Header("Wave Speed")]
    public float waveSpeedMin = 0.8f;
    public float waveSpeedMax = 1f;

    [Header("Size")]
    public float ySizeMin = 0.6f;
    public float ySizeMax = 1f;

    void Start()
    {
        wavySprite = GetComponent<WavySprite>();

        if (random)
        {
            wavySprite.waveFrequency = Random.Range(waveFrequencyMin, waveFrequencyMax);

            wavySprite.waveForce = Random.Range(waveForceMin, waveForceMax);

            wavySprite.waveSpeed = Random.Range(waveSpeedMin, waveSpeedMax);

            // Only the y scale changes; a local y of 2 with a drawn factor of 0.8 becomes 1.6.
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y * Random.Range(ySizeMin, ySizeMax), transform.localScale.z);

            // A draw above 5 out of 0 to 10 gives about even odds of a 180-degree turn about the y
            // axis.
            if (Random.Range(0f, 10f) > 5f)
            {
                transform.Rotate(Vector3.up, 180f);
            }
        }
    }
}
