/*
 * Scene singleton wrapping an Animator on the same object, whose FadeIn fires the FadeIn trigger.
 * A duplicate destroys itself in Awake before reading the Animator, so only the kept instance
 * caches one.
 */
using UnityEngine;

public class FadeScreen : MonoBehaviour
{
    public static FadeScreen Instance { get { return instance; } }
    static FadeScreen instance = null;

    private Animator anim;

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }

        anim = GetComponent<Animator>();
    }

    public void FadeIn()
    {
        anim.SetTrigger("FadeIn");
    }
}
