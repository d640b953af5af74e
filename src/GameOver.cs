/*
 * Runs when the game-over scene loads, reading all of its state from GameManager._obj, so that
 * singleton must already exist. Awake sorts the final GAME_SCORE into a range label and logs it,
 * together with the team and wicket count, to both analytics calls. Start sets the banner and
 * sounds, resets the time scale, fills the three best-score labels from PlayerPrefs, and schedules
 * an interstitial check two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {

	public GameObject soundContainer;
	void Awake(){

		int gameScore = GameManager._obj.GAME_SCORE;
		string score = "0";
		// Each range includes its upper bound: 25 gives "11-25" and 26 gives "26-50". A score of 0
		// or below keeps "0".
		if (gameScore > 0 && gameScore <= 10) {
			score = "0-10";
		}else if(gameScore > 10 && gameScore <= 25){
			score = "11-25";
		}else if(gameScore > 25 && gameScore <= 50){
			score = "26-50";
		}else if(gameScore > 50 && gameScore <= 100){
			score = "51-100";
		}else if(gameScore > 100 && gameScore <= 250){
			score = "101-250";
		}else if(gameScore > 250 && gameScore <= 500){
			score = "251-500";
		}else if(gameScore > 500 && gameScore <= 1000){
			score = "501-1000";
		}else if(gameScore > 1000 && gameScore <= 2500){
			score = "1001-2500";
		}else if(gameScore > 2500 && gameScore <= 5000){
			score = "2501-5000";
		}else if(gameScore > 5000 && gameScore <= 10000){
			score = "5001-10000";
		}else if(gameScore > 10000){
			score = "Master Blaster!";
		}

		ThirdParties.i.FlurryEvents("Team " + GameManager._obj.SELECTED_TEAM + " " + GameManager._obj.WICKETS_SELECTED + " wickets Score : " + score);
		ThirdParties.i.GA_LogScreen("Team " + GameManager._obj.SELECTED_TEAM + " " + GameManager._obj.WICKETS_SELECTED + " wickets Score : " + score);
		int starCount = GetStarCount ();


	}

	/// <summary>
	/// With interstitialFrequency 5, the ad is requested when gamePlayCount is 4 and shown at 5,
	/// which also resets the count to 0; any other count does nothing. The count is not incremented
	/// here.
	/// </summary>
	private void CheckForInterstitial(){
		if (ThirdParties.i.isFullscreenAdActive == 1) {
			if (GameManager._obj.gamePlayCount == (ThirdParties.i.interstitialFrequency - 1)) {
				ThirdParties.i.RequestInterstitial();
			}else if (GameManager._obj.gamePlayCount == ThirdParties.i.interstitialFrequency) {
				ThirdParties.i.ShowInterstitial();
				GameManager._obj.gamePlayCount = 0;
			}
		}
	}
	void Start () {
		Invoke ("CheckForInterstitial",2f);
		if (ThirdParties.i.isBannerActiveOutgame == 1) {
			ThirdParties.i.ShowBanner();
		}else{
			ThirdParties.i.HideBanner();
		}
		SoundManagaer._obj.soundHandler = soundContainer;
		SoundManagaer._obj.toggleSoundButton ();
		SoundManagaer._obj.PlayIntroMusic ();

		// Restores normal time, because the gameplay scene may have set timeScale to 0 through
		// PauseGame.
		Time.timeScale = 1f;

		GameObject OBJ1 = GameObject.Find ("bestScore_1");
		// The keys wickets_1, wickets_3 and wickets_5 read 0 if no best score has been saved for
		// that mode.
		OBJ1.GetComponent < Text > ().text = "Best : " + PlayerPrefs.GetInt("wickets_1").ToString();
		GameObject OBJ3 = GameObject.Find ("bestScore_3");
		OBJ3.GetComponent < Text > ().text = "Best : " + PlayerPrefs.GetInt("wickets_3").ToString();
		GameObject OBJ5 = GameObject.Find ("bestScore_5");
		OBJ5.GetComponent < Text > ().text = "Best : " + PlayerPrefs.GetInt("wickets_5").ToString();


	}

	/// <summary>
	/// Example: with 3 wickets, a score of 160 reaches 30, 75 and 150 but not 300, giving 3 stars.
	/// A score of 10 reaches none and keeps the default of 1, and a score of 0 gives 0. For a
	/// wicket count other than 1, 3 or 5 the array stays all zeros, so any positive score gets 5.
	/// </summary>
	int GetStarCount(){

		int score = GameManager._obj.GAME_SCORE;

		int wickets = GameManager._obj.WICKETS_SELECTED;
		int[] wicketStar = new int[5];
		if (wickets == 1) {
			wicketStar = GameManager._obj.WICKET_STAR_1;
		} else if (wickets == 3) {
			wicketStar = GameManager._obj.WICKET_STAR_3;
		} else if (wickets == 5) {
			wicketStar = GameManager._obj.WICKET_STAR_5;
		}
		
		int starCount = 1;
		for (int i = 0; i < 5; i++) {
			if (score >= wicketStar [i]) {
				starCount = i + 1;
			}
		}

		if (starCount > 5) {
			starCount = 5;
		}

		if(score == 0){
			starCount = 0;
		}
		
		return starCount;
	}

}
