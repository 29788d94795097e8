using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton for the upgrades screen; later copies destroy themselves in Awake so Instance always
/// points at the first one.
/// </summary>
public class UpgradesNavigation : MonoBehaviour
{
	#region Variables

	private static UpgradesNavigation instance = null;
	//panels_buttons
	[Header ("Panels")]
	public Button fartPanel;
	public Button enemyPanel;
	public Button lifePanel;

	[Header ("Perks")]
	public Perk dashPerk;
	public Perk jumpPerk;
	public Perk boosterTimePerk;
	public Perk slowTimePerk;
	public Perk slowAmountPerk;
	public Perk lifesPerk;
	public Perk lifesRegenPerk;

	private Button[] allPanels;
	private Perk[] allPerks;

	//perks_ckeck variables
	[HideInInspector]
	public bool initialized;
	public GuiNavigationManager guiManager;
	private GuiNavigationManager.NavigationType currentNavigationType;
	private GuiNavigationManager.NavigationType previousNavigationType;
	[Header ("Perks Buttons")]
	public Button[] perksButtons;
	public bool perkHighlighted;

	private enum NavigationDirection
	{
		left,
		right
	}

	public static UpgradesNavigation Instance{
		get{
			return instance;
		}
	}

	#endregion

	void Awake(){
		if (instance != null && instance != this) {
			Destroy(gameObject);
		} else {
			instance = this;
		}
	}

	// Use this for initialization
	void Start ()
	{
		// Both arrays must follow the same order as perksButtons, because SetUpPerkNavigation
		// indexes all three with the same i.
		allPanels = new Button[3]{ fartPanel, enemyPanel, lifePanel };
		allPerks = new Perk[7] {
			dashPerk,
			jumpPerk,
			boosterTimePerk,
			slowTimePerk,
			slowAmountPerk,
			lifesPerk,
			lifesRegenPerk
		};
		currentNavigationType = GuiNavigationManager.NavigationType.mouse;
		// Starting previous as pad and current as mouse forces one SwitchNavMethods call on the
		// first Update after initialized is set.
		previousNavigationType = GuiNavigationManager.NavigationType.pad;
		SetUpPerkNavigation ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (initialized)
			CheckIfNavigationTypeWasChanged ();
	}

	void CheckIfNavigationTypeWasChanged(){
		currentNavigationType = guiManager.navigationType;
		if (previousNavigationType != currentNavigationType) {
			previousNavigationType = currentNavigationType;
			SwitchNavMethods ();
		}
	}

	/// <summary>
	/// Pad mode makes the panels selectable and rebuilds perk links; mouse mode disables the panels
	/// and leaves every perk button clickable.
	/// </summary>
	void SwitchNavMethods ()
	{
		if (guiManager.navigationType == GuiNavigationManager.NavigationType.pad) {
			foreach(Button panel in allPanels){
				panel.interactable = true;
			}
			SetUpPerkNavigation ();

		} else if (guiManager.navigationType == GuiNavigationManager.NavigationType.mouse) {
			foreach (Button panel in allPanels) {
				panel.interactable = false;
			}
			foreach (Button perk in perksButtons) {
				perk.interactable = true;
			}
			perkHighlighted = false;
		}
	}

	/// <summary>
	/// Links each unassigned perk button left and right to the nearest unassigned neighbour,
	/// skipping assigned perks; a null target means no move that way.
	/// </summary>
	public void SetUpPerkNavigation(){
		
		for (int i = 0; i < allPerks.Length; i++) {
			if(allPerks[i].assigned)
				continue;
			if (i - 1 >= 0) {
				if (allPerks [i - 1].assigned) {
					// Looks back down to index 0, so with perks 0..2 assigned, perk 3's left link
					// is cleared.
					for (int m = 2; m <= i + 1; m++) {
						if (i - m >= 0) {
							if (!allPerks [i - m].assigned) {
								ChangeNavigation (perksButtons [i], NavigationDirection.left, perksButtons [i - m]);
								break;
							} else
								continue;
						} else {
							// Running past index 0 while searching means nothing to the left, so
							// the link is cleared.
							ChangeNavigation (perksButtons [i], NavigationDirection.left, null);
							break;
						}
					}
				} else
					ChangeNavigation (perksButtons [i], NavigationDirection.left, perksButtons [i - 1]);
			} else
				ChangeNavigation (perksButtons [i], NavigationDirection.left, null);
			
			if (i + 1 < allPerks.Length) {
				if (allPerks [i + 1].assigned) {
					// Looks ahead up to the last perk; for example, from perk 1 with perk 2
					// assigned it tries 3, then 4, 5, 6.
					for (int j = 2; j <= allPerks.Length - i; j++) {
						if (i + j < allPerks.Length)
							if (!allPerks [i + j].assigned) {
								ChangeNavigation (perksButtons [i], NavigationDirection.right, perksButtons [i + j]);
								break;
							} else
								continue;
						else {
							ChangeNavigation (perksButtons [i], NavigationDirection.right, null);
							break;
						}
					}
				}else
					ChangeNavigation (perksButtons [i], NavigationDirection.right, perksButtons [i + 1]);
			} else
				ChangeNavigation (perksButtons [i], NavigationDirection.right, null);
		}
	}

	/// <summary>
	/// Navigation is a struct, so it is copied, edited and written back; editing
	/// changedObject.navigation in place would have no effect.
	/// </summary>
	void ChangeNavigation(Selectable changedObject, NavigationDirection direction, Selectable target){
		switch (direction) {
		case NavigationDirection.left:
			Navigation newNav = changedObject.navigation;
			newNav.selectOnLeft = target;
			changedObject.navigation = newNav;
			break;
		case NavigationDirection.right:
			newNav = changedObject.navigation;
			newNav.selectOnRight = target;
			changedObject.navigation = newNav;
			break;
		}
	}

	/// <summary>
	/// Moves focus from a panel to its first unassigned perk. For the fart panel with all three
	/// perks assigned, selection and perkHighlighted are left unchanged.
	/// </summary>
	public void ChangeSelectionOnPerk(Button panel){
		if (panel == fartPanel){
			perkHighlighted = true;
			if (!dashPerk.assigned)
				guiManager.SetSelection (dashPerk.gameObject);
			else if (!jumpPerk.assigned)
				guiManager.SetSelection (jumpPerk.gameObject);
			else if (!boosterTimePerk.assigned)
				guiManager.SetSelection (boosterTimePerk.gameObject);
		} else if (panel == enemyPanel) {
			if(!slowTimePerk.assigned){
				guiManager.SetSelection (slowTimePerk.gameObject);
				perkHighlighted = true;
			}else if (!slowAmountPerk.assigned){
				guiManager.SetSelection (slowAmountPerk.gameObject);
				perkHighlighted = true;
			}else{
				guiManager.SetSelection (enemyPanel.gameObject);
				perkHighlighted = false;
			}
		} else if (panel == lifePanel) {
			if(!lifesPerk.assigned){
				guiManager.SetSelection (lifesPerk.gameObject);
				perkHighlighted = true;
			}else if (!lifesRegenPerk.assigned){
				guiManager.SetSelection (lifesRegenPerk.gameObject);
				perkHighlighted = true;
			}else{
				guiManager.SetSelection (lifePanel.gameObject);
				perkHighlighted = false;
			}
		}
	}

	public void ChangeSelectionOnPanel(Perk perk){
		perkHighlighted = false;
		if (perk == dashPerk || perk == jumpPerk || perk == boosterTimePerk) {
			guiManager.SetSelection(fartPanel.gameObject);
		} else if (perk == slowTimePerk || perk == slowAmountPerk) {
			guiManager.SetSelection(enemyPanel.gameObject);
		} else if (perk == lifesPerk || perk == lifesRegenPerk) {
			guiManager.SetSelection(lifePanel.gameObject);
		}
	}

	/// <summary>
	/// Back from a perk returns to its panel; back from a panel hides the upgrades panel, but not
	/// while perks are still moving.
	/// </summary>
	public void HandleBackButton(){
		//If you are in the panel with the perks (level 2) and you want to back to the level 1 but from the perk which is highlighted
		//we change the selection to the panel that the perk belongs to (fartPanel, enemyPanel or lifePanel)
		if(perkHighlighted)
			ChangeSelectionOnPanel(guiManager.mainMenuEvents.currentSelectedGameObject.GetComponent<Perk>());
		//If you are in the panel with the perks (level 2) and you want to back to the level 1 but not from the perk which are highlighted
		//we change the level from perks panel to panels panel (level 1)
		else if (!perkHighlighted && !UpgradesController.Instance.perksAreMoving)
			UpgradesController.Instance.HideUpradePanel();
	}
}
