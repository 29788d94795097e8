/*
 * Hides the parent price tag for an unlocked doodler; otherwise it writes the doodler's price into
 * this Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Price : MonoBehaviour
{
    public Doodler doodler;

    void Start()
    {
        if (doodler.unlocked)
            transform.parent.gameObject.SetActive(false);
        else
            GetComponent<Text>().text = doodler.price.ToString();
    }
}
