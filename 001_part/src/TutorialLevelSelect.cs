/*
 * Makes a level-select object start the tutorial. Hover sets the parent Animator's Jump flag and
 * reports the selection to LevelsNavigation. A click sets the tutorial flag and loads level 0
 * through SetLevelHard.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class TutorialLevelSelect : MonoBehaviour {

	#region Variables

	[HideInInspector]
	Animator anim;
	bool mouseOver = false;

	#endregion

	void OnEnable(){
		// The Animator is read from the parent, not from this object.
		this.anim = transform.parent.gameObject.GetComponent<Animator>();
	}

	void OnMouseOver(){
		if (LevelController.Instance.levelsInteractable) {
			OnHighlight ();
			// Selection reporting and clicks act only while the cursor is visible.
			if (Cursor.visible){
				LevelsNavigation.Instance.CurrentObjectSelected(this.gameObject); 
			}
		} else
			OnNormal ();
	}

	void OnMouseExit(){
		OnNormal ();
	}

	void OnMouseDown(){
		if (LevelController.Instance.levelsInteractable) {
			if (Cursor.visible)
				OnClick ();
		}
	}

	public void OnHighlight(){
		this.anim.SetBool ("Jump", true);
	}
	public void OnNormal(){
		this.anim.SetBool ("Jump", false);
	}
	public void OnClick(){	
		Play ();
	}

	void Play(){
		GameControler.Instance.tutorial = true;
		GameControler.Instance.SetLevelHard (0);
	}
}
