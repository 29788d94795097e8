/*
 * Starts the legacy "Flames" animation at a random time and a random speed between 0.8 and 1, so
 * several flames flicker out of step.
 */
using UnityEngine;

public class Flames : MonoBehaviour 
{
    Animation anim;

	void Start () 
    {
        anim = GetComponent<Animation>();

        anim["Flames"].time = Random.Range(0, anim["Flames"].length);

        anim["Flames"].speed = Random.Range(0.8f, 1f);
	}
}
