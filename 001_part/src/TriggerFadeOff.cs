/*
 * One-shot trigger. When the player enters, it sets the camera's FxPro bloom on or off, and sets
 * colour effects off, on with the stored settings, or simply on. It then optionally plays a fade
 * animation on fadeScreen by name, stops the music if any exists, and destroys its own object.
 */
using UnityEngine;

public class TriggerFadeOff : MonoBehaviour
{

    public GameObject fadeScreen;
    private FxPro effects;
    public bool turnOnBloom;
    public bool turnOnColorEffect;
    public bool turnOffMusic;

    public bool fadeEffect = true;
    public string whichFadeAnimation = "FadeOutWhite";
    [HideInInspector]
    public bool changeEffect;
    [HideInInspector]
    public Color FarTint = new Color(0, 0, 1, 1);
    [HideInInspector]
    public float FarTintStrength = 0.5f;
    [HideInInspector]
    public float desaturateDarksStrength;
    [HideInInspector]
    public float FogStrength;
    [HideInInspector]
    public Color FogTint = new Color(0, 0, 1, 1);

    [HideInInspector]
    public float SCurveIntensity;

    void Start()
    {
        // FxPro is looked up among the camera-follow object's children and must be there before
        // the player arrives.
        effects = CameraFollow.Instance.GetComponentInChildren<FxPro>();
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (!turnOnBloom)
            {
                // Each setting change is made with the component disabled and then re-enabled, so
                // its enable cycle runs after the new values are set.
                effects.enabled = false;
                effects.BloomEnabled = false;
                effects.enabled = true;
            }
            else
            {
                effects.enabled = false;
                effects.BloomEnabled = true;
                effects.enabled = true;
            }
            if (!turnOnColorEffect)
            {
                effects.enabled = false;
                effects.ColorEffectsEnabled = false;
                effects.enabled = true;
            }
            else if (changeEffect)
            {
                effects.enabled = false;
                effects.FarTint = FarTint;
                effects.FarTintStrength = FarTintStrength;
                effects.DesaturateDarksStrength = desaturateDarksStrength;
                effects.FogStrength = FogStrength;
                effects.FogTint = FogTint;
                effects.SCurveIntensity = SCurveIntensity;
                effects.ColorEffectsEnabled = true;
                effects.enabled = true;
            }
            else
            {
                effects.enabled = false;
                effects.ColorEffectsEnabled = true;
                effects.enabled = true;
            }
            
            if (fadeEffect)
            {
                fadeScreen.GetComponent<Animation>().Play(whichFadeAnimation);
            }
            
            // Checking Music.Instance first lets scenes without music skip this.
            if (turnOffMusic && Music.Instance)
            { 
                StartCoroutine(Music.Instance.StopMusic());
            }
            Destroy(this.gameObject);
        }
    }
}
