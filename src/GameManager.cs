/*
 * Holds game-wide state that survives scene loads as one static instance, reports score-based
 * achievements through ThirdParties, and maps the Escape (Android back) key to an action for each
 * scene. Awake picks the night background from the device clock and loads the running total score
 * from PlayerPrefs. It then keeps the first instance in _obj, destroys any later copy, and
 * initialises Unity Ads. Other scripts read and write the public fields (team, wickets, scores,
 * screen flags) through _obj, and Update reads those flags to decide whether Escape closes an
 * overlay, pauses or resumes play, or loads another scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GameManager : MonoBehaviour {

	public int WICKETS_SELECTED = 1;
	public string SELECTED_TEAM = string.Empty;
	public float CameraSize = 5f;
	public string TEAM_NAME = string.Empty;
	/// <summary>
	/// The surviving instance, assigned in Awake; other scripts reach the shared state through
	/// GameManager._obj.
	/// </summary>
	public static GameManager _obj;
	public int GAME_SCORE;
	public Vector2 SCREEN_SIZE;
	public int BALL_NUMBER;
	/// <summary>
	/// Star thresholds for each wicket mode. GameOver.GetStarCount picks the array whose suffix
	/// matches WICKETS_SELECTED and reads exactly five entries, which are meant to rise in order.
	/// </summary>
	public int[] WICKET_STAR_1 = new int[]{10,25,50,100,150};
	public int[] WICKET_STAR_3 = new int[]{30,75,150,300,450};
	public int[] WICKET_STAR_5 = new int[]{50,125,250,500,1050};
	public bool b_IsLoaderShown = false;
	public bool b_isGamePaused = false;
	public string CURRENT_SCREEN = string.Empty;
	public int TOTAL_GAME_SCORE = 0;
	public string m_userName = string.Empty;
	public int maxNameLength = 15;
	public bool b_nightMode = false;
	public bool b_updateShown = false;
	public int gamePlayCount = 0;
	public int GAME_SCORE_NEW = 0;
	public string currentPkgID = string.Empty;
	public int saveMeWickets = 1;
	public int SCORE_LIMIT = 150;
	public bool m_isBadWordsFetched = false;
	public int BALLS_FACED;
	public bool m_isEnterNameOn = false;
	public bool b_editName = false;
	public Sprite nightBg;
	public bool b_appInstalled = false;
	public bool b_installApp = false;
	public bool b_isSaveMeScreen = false;
	public bool b_isLeaderboardOn = false;
	public bool b_fullScreenGameShown = false;
	public bool b_isFullScreenOn = false;

	void Awake(){
		DateTime t = DateTime.Now;

		// Hours 18 to 23 and 0 to 6 count as night, so 19:30 or 05:00 use nightBg, while 07:00 to
		// 17:59 keep the default background.
		if((t.Hour >= 18) ||((t.Hour >= 0) && (t.Hour <= 6))){
			b_nightMode = true;
			// Needs an object named mainBG with an Image component in the scene that is loaded
			// when this Awake runs.
			GameObject go = GameObject.Find("mainBG");
			go.GetComponent<Image>().sprite = nightBg;

		}
		// PlayerPrefs.GetInt returns 0 when the key has never been saved.
		TOTAL_GAME_SCORE = PlayerPrefs.GetInt("TOTAL_GAME_SCORE");

		// Unity's object-to-bool test is true while an earlier instance is alive, so every later
		// copy removes its whole GameObject; DontDestroyOnLoad keeps the first one across
		// LoadLevel calls.
		if(GameManager._obj){
			Destroy(this.gameObject);
		}else{
			_obj = this;
			DontDestroyOnLoad(this);
		}

		UnityEngine.Advertisements.Advertisement.Initialize ("UNITY_ADS_GAME_ID");
	
	}

	/// <summary>
	/// Only the exact counts 3 and 6 report anything, so a count of 4 or 5 reports nothing and the
	/// caller must pass the count at the moment it reaches each value.
	/// </summary>
	public void ACH_HattrickFour(int count){
		if (count == 3) {
			ThirdParties.i.ReportAchievements ("ACHIEVEMENT_ID_HAT_TRICK_FOURS", "Hat Trick - Fours",10);
		}else if(count == 6){
			ThirdParties.i.ReportAchievements ("ACHIEVEMENT_ID_DOUBLE_HAT_TRICK_FOURS", "Double Hat Trick - Fours",20);
		}
	}

	/// <summary>
	/// Thresholds are exclusive: 200 or more reports the 200-run achievement, 100 to 199 the 100,
	/// 50 to 99 the 50; only the highest band is reported.
	/// </summary>
	public void ACH_SingleWicketScore(int score){
		if (score > 199) {
			ThirdParties.i.ReportAchievements ("ACHIEVEMENT_ID_INDIVIDUAL_200", "Individual 200 runs",100);
		} else if(score > 99){
			ThirdParties.i.ReportAchievements ("ACHIEVEMENT_ID_INDIVIDUAL_100", "Individual 100 runs",40);
		}
		else if(score > 49){
			ThirdParties.i.ReportAchievements ("ACHIEVEMENT_ID_INDIVIDUAL_50", "Individual 50 runs",20);
		}
	}

	public void ACH_HattrickSix(int count){

		if (count == 3) {
			ThirdParties.i.ReportAchievements ("ACHIEVEMENT_ID_HAT_TRICK_SIXES", "Hat Trick - Sixes",10);
		}else if(count == 6){
			ThirdParties.i.ReportAchievements ("ACHIEVEMENT_ID_DOUBLE_HAT_TRICK_SIXES", "Double Hat Trick - Sixes",20);
		}
	}

	public void ACH_25Fours(){

		ThirdParties.i.ReportAchievements ("ACHIEVEMENT_ID_25_FOURS", "25+ Fours",30);
	}

	public void ACH_25Sixes(){
		ThirdParties.i.ReportAchievements ("ACHIEVEMENT_ID_25_SIXES", "25+ Sixes",30);
	}
	
	/// <summary>
	/// Reads GAME_SCORE instead of taking a parameter, and reports only the highest band reached:
	/// 350 reports the triple-ton achievement alone, and 99 or less reports nothing.
	/// </summary>
	public void ACH_GameScore(){


		if (GAME_SCORE > 499) {
			ThirdParties.i.ReportAchievements ("ACHIEVEMENT_ID_FIVE_TON", "Five Ton of Score",200);
		} else if(GAME_SCORE > 399){
			ThirdParties.i.ReportAchievements ("ACHIEVEMENT_ID_QUAD_TON", "Quad Ton of Score",150);
		} else if(GAME_SCORE > 299){
			ThirdParties.i.ReportAchievements ("ACHIEVEMENT_ID_TRIPLE_TON", "Triple Ton of Score",100);
		} else if(GAME_SCORE > 199){
			ThirdParties.i.ReportAchievements ("ACHIEVEMENT_ID_DOUBLE_TON", "Double Ton of Score",50);
		} else if(GAME_SCORE > 99){
			ThirdParties.i.ReportAchievements ("ACHIEVEMENT_ID_CENTURY", "Century of Score",20);
		}
	}

	public void ACH_TotalScore(){

		ThirdParties.i.ReportAchievements ("ACHIEVEMENT_ID_MASTER_BLASTER", "Master Blaster",200);
	}
	/// <summary>
	/// Polls Escape every frame. Only the branch for the current scene name runs, and within each
	/// branch the checks go in order, so the topmost open overlay is closed before any scene
	/// change.
	/// </summary>
	void Update(){
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (Application.loadedLevelName == "GameOverScene") {
				if (ButtonHandler._obj.b_isMoreGamesOn) {
                                        ButtonHandler._obj.HideScrollView();
                                }else{
                                	Application.LoadLevel("IntroScene");
                                }
			}else if(Application.loadedLevelName == "SRH" || Application.loadedLevelName == "GL" || Application.loadedLevelName == "RCB" || Application.loadedLevelName == "MI" || Application.loadedLevelName == "KXIP" || Application.loadedLevelName == "KKR" || Application.loadedLevelName == "DD" || Application.loadedLevelName == "RPS"){
				if(b_isSaveMeScreen){
					SoundManagaer._obj.StopAllSounds();
					Application.LoadLevel("GameOverScene");
				}else if(!b_isGamePaused){
					PlayerController._obj.PauseGame();
				}else{
					PlayerController._obj.ResumeGame();
				}
			}else if(Application.loadedLevelName == "MatchSelection"){
   				 if (ButtonHandler._obj.b_isMoreGamesOn) {
                                        ButtonHandler._obj.HideScrollView();
                                }else{
                                	Application.LoadLevel("TeamSelection");
                                }
	
			}else if(Application.loadedLevelName == "TeamSelection"){
   				 if (ButtonHandler._obj.b_isMoreGamesOn) {
                                        ButtonHandler._obj.HideScrollView();
                                }else{
                                	Application.LoadLevel("IntroScene");
                                }
			}else if(Application.loadedLevelName == "IntroScene"){
			// Checks run in this order: full-screen ad, leaderboard, more-games list, name editor.
			// Only when none of them is open does Escape offer to leave, by showing a loaded
			// interstitial or else an alert with Quit and Cancel.
			if(b_isFullScreenOn){
				b_isFullScreenOn = false;
				FullScreenAd._instance.HideAdds();
				}else if(b_isLeaderboardOn){
				LeaderboardData._obj.HideLeaderboard();
				}else if (ButtonHandler._obj.b_isMoreGamesOn) {
   				     ButtonHandler._obj.HideScrollView();
    				} else if(m_isEnterNameOn){
				ButtonHandler._obj.HideEditName();
				}else{
				if(ThirdParties.i.b_isInterstitialLoaded){
					ThirdParties.i.ShowInterstitial();
				}else{
					EtceteraAndroid.showAlert("Exit Game?","Are you sure?","Quit","Cancel");
				}
				}
			}else if(Application.loadedLevelName == "IPLSchedule"){
				if(ThirdParties.i.b_isViewResultOn){
					// The flag is cleared only when the panel is found and hidden.
					GameObject OBJ = GameObject.Find("ViewResult");
					if(OBJ){
						OBJ.SetActive(false);
						ThirdParties.i.b_isViewResultOn = false;
					}
				}else{
					ShowFullScreenAdOnBack();
					Application.LoadLevel("IntroScene");
				}
			}else if(Application.loadedLevelName == "IPLTeams"){
				if(ThirdParties.i.b_isTeamViewOn){
					GameObject OBJ = GameObject.Find("TeamDetail");
					if(OBJ){
						OBJ.SetActive(false);
						ThirdParties.i.b_isTeamViewOn = false;
					}
				}else{
					ShowFullScreenAdOnBack();
					Application.LoadLevel("IntroScene");
				}
			}else if(Application.loadedLevelName == "IPLHistory"){
				ShowFullScreenAdOnBack();
				Application.LoadLevel("IntroScene");
			}else if(Application.loadedLevelName == "IPLPoints"){
				ShowFullScreenAdOnBack();
				Application.LoadLevel("IntroScene");
			}
		}
	}

	/// <summary>
	/// Shows an interstitial only when the remote setting isFullscreenAdActive is 1; each caller
	/// loads IntroScene straight after this call.
	/// </summary>
	private void ShowFullScreenAdOnBack(){
		if(Application.loadedLevelName == "IPLHistory" || Application.loadedLevelName == "IPLSchedule" || Application.loadedLevelName == "IPLTeams" || Application.loadedLevelName == "IPLPoints"){
			if(ThirdParties.i.isFullscreenAdActive == 1){
				ThirdParties.i.ShowInterstitial();
			}
		}
	}

	/// <summary>
	/// Closing any open dialog first means only one is shown. Cancelling and re-arming the
	/// 15-second timer makes each call push back the auto-hide: calls at t=0 and t=10 hide the
	/// dialog at t=25.
	/// </summary>
	public void ShowPreloader(string _title, string msg){
		EtceteraAndroid.hideProgressDialog ();
		EtceteraAndroid.showProgressDialog (_title, msg);
		CancelInvoke ("HidePreloader");
		Invoke ("HidePreloader", 15f);
	}


	public void HidePreloader(){
		EtceteraAndroid.hideProgressDialog ();
	}

	public void SetEvents (){
	}

	
	/// <summary>
	/// Only GAME_SCORE is cleared; BALL_NUMBER, BALLS_FACED and the other counters keep their
	/// values.
	/// </summary>
	public void ResetOnReplay () {
		GAME_SCORE = 0;
	}

	/// <summary>
	/// A timeScale of 0 halts scaled time (deltaTime-driven motion and physics); ResumeGame
	/// restores it to 1.
	/// </summary>
	public void PauseGame(){
		Time.timeScale = 0f;
	}

	public void ResumeGame(){
		Time.timeScale = 1f;
	}

}
