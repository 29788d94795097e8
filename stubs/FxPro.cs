// Stand-in for the FxPro camera effect: a plain stand-in that keeps its settings; nothing is rendered.
using UnityEngine;

public class FxPro : MonoBehaviour
{
    public bool BloomEnabled;
    public bool ColorEffectsEnabled;
    public Color FarTint;
    public float FarTintStrength;
    public float DesaturateDarksStrength;
    public float FogStrength;
    public Color FogTint;
    public float SCurveIntensity;
}
