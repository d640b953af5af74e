using UnityEngine;

/// <summary>
/// The menu scenes' buttons that the back key closes: the more-games view and the name screen.
/// </summary>
public class ButtonHandler : MonoBehaviour {

	public static ButtonHandler _obj;
	public bool b_isMoreGamesOn = false;
	public GameObject scrollView;
	public RegesterUserScreen regesterUserScreen;

	void Awake(){
		_obj = this;
	}

	public void HideScrollView(){
		scrollView.SetActive(false);
		b_isMoreGamesOn = false;
	}

	public void HideEditName(){
		regesterUserScreen.HideEnterNameBg();
	}
}
