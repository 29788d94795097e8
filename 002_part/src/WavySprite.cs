using UnityEngine;

/// <summary>
/// Pushes the wave values to this sprite's material every frame.
/// </summary>
public class WavySprite : MonoBehaviour
{
    public float waveFrequency = 0.4f;
    public float waveForce = 0.2f;
    public float waveSpeed = 0.9f;

    Material material;

    void Awake()
    {
        // Renderer.material is a per-object copy, so each sprite keeps its own values.
        material = GetComponent<SpriteRenderer>().material;
    }

    void Update()
    {
        material.SetFloat("_WaveFrequency", waveFrequency);
        material.SetFloat("_WaveForce", waveForce);
        material.SetFloat("_WaveSpeed", waveSpeed);
    }
}
