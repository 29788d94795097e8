using UnityEngine;

public class WaterWavyShaderController : MonoBehaviour
{
    Material waterMaterial;

    public float WaveSizeX = 1.0f;
    public float WaveSizeY = 1.0f;
    public float WaveSpeed = 0.5f;
    public float WaveScale = 1.0f;

    private void Awake()
    {
        // Uses a per-renderer material copy, and values are pushed once, so changing the public
        // fields after Awake has no visual effect.
        waterMaterial = GetComponent<MeshRenderer>().material;
        waterMaterial.SetFloat("_WaveSizeX", WaveSizeX); //Is required only at awake
        waterMaterial.SetFloat("_WaveSizeY", WaveSizeY); //Is required only at awake
        waterMaterial.SetFloat("_WaveSpeed", WaveSpeed); //Is required only at awake
        waterMaterial.SetFloat("_WaveScale", WaveScale); //Is required only at awake
    }
}
