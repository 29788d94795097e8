/*
 * Passes this object's Button to UpgradesNavigation when the panel is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelNavigation : MonoBehaviour
{
    public void ClickPanel()
    {
        UpgradesNavigation.Instance.ChangeSelectionOnPerk(GetComponent<Button>());
    }
}
