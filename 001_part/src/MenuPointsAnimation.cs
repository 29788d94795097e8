using UnityEngine;

/// <summary>
/// Animates the menu's bean counters when beans are added, taken or missing.
/// </summary>
public class MenuPointsAnimation : MonoBehaviour {

	public static MenuPointsAnimation Instance;

	private Animator anim;

	void Awake(){
		Instance = this;
		anim = GetComponent<Animator>();
	}

	public void PlayAdd(){
		anim.SetTrigger("Add");
	}

	public void PlayRemove(){
		anim.SetTrigger("Remove");
	}

	public void PlayError(){
		anim.SetTrigger("Error");
	}
}
