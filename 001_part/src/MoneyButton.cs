/*
 * A MonoBehaviour component exposing one public, parameterless PayToPlay method.
 */
using UnityEngine;

public class MoneyButton : MonoBehaviour
{
    public void PayToPlay()
    {
    }

}
