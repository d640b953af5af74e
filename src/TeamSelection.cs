/*
 * Prepares the team selection screen: registers the instance, finds TeamContainerNew, shows or
 * hides the banner by isBannerActiveOutgame, gives SoundManagaer this scene's icon container and
 * refreshes it, and resets time scale to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TeamSelection : MonoBehaviour {
	
	string[] teamName = new string[8]{ "MI","RPS","KKR","RCB","GL","DD","KXIP","SRH" };
	public static TeamSelection _obj;
	public GameObject soundContainer;
	float SwipeSensitivity = 20.0f;
	GameObject TeamContainer;
	int teamCounter;
	float mouseDelta;
	float lastMousePosition;
	bool b_isSwiped;

	// Use this for initialization
	void Start () {
		
		_obj = this;
		TeamContainer = GameObject.Find("TeamContainerNew");
		if(ThirdParties.i.isBannerActiveOutgame == 1 ){
			ThirdParties.i.ShowBanner();
		}
		else{    
			ThirdParties.i.HideBanner();
		}	
		SoundManagaer._obj.soundHandler = soundContainer;
		SoundManagaer._obj.toggleSoundButton();

		Time.timeScale = 1f;

	}
}
