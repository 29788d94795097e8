/*
 * Hides its own object when it first starts, and lets the open and close button handlers show or
 * hide it again.
 */
using UnityEngine;

public class Credits : MonoBehaviour
{
    void Start()
    {
        gameObject.SetActive(false);
    }

    public void OpenCreditsButton()
    {
        gameObject.SetActive(true);
    }

    public void CloseCreditsButton()
    {
        gameObject.SetActive(false);
    }
}
