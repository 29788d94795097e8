/*
 * Copies magnitude into the renderer material's _Magnitude float once, in Awake, so later
 * inspector changes have no effect.
 */
using UnityEngine;

public class WaterDisplacementController : MonoBehaviour
{
    Material displacementMaterial;

    public float magnitude = 0.1f;

    private void Awake()
    {
        displacementMaterial = GetComponent<MeshRenderer>().material;
        displacementMaterial.SetFloat("_Magnitude", magnitude); //Is required only at awake
    }
}
