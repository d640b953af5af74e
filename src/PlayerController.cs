using UnityEngine;

/// <summary>
/// The match's score: runs go to GameManager.GAME_SCORE and the wicket that reaches
/// WICKETS_SELECTED ends the match, keeping the best score for that wicket count and the total.
/// </summary>
public class PlayerController : MonoBehaviour {

	public static PlayerController _obj;
	public int TEMP_SCORE;
	int wickets;
	int wicketRuns;
	int foursInRow;
	int sixesInRow;
	int fours;
	int sixes;

	void Awake(){
		_obj = this;
		GameManager._obj.ResetOnReplay();
	}

	/// <summary>
	/// A 4 or a 6 counts in a row and in the match; any other ball breaks its row. At each wicket
	/// the runs made since the last one are reported.
	/// </summary>
	public void UpdateScore(int runs, int wicket){
		GameManager gm = GameManager._obj;
		gm.GAME_SCORE += runs;
		wicketRuns += runs;

		foursInRow = runs == 4 ? foursInRow + 1 : 0;
		sixesInRow = runs == 6 ? sixesInRow + 1 : 0;
		if(runs == 4){
			fours++;
			gm.ACH_HattrickFour(foursInRow);
			if(fours == 25){
				gm.ACH_25Fours();
			}
		}else if(runs == 6){
			sixes++;
			gm.ACH_HattrickSix(sixesInRow);
			if(sixes == 25){
				gm.ACH_25Sixes();
			}
		}

		if(wicket > 0){
			gm.ACH_SingleWicketScore(wicketRuns);
			wicketRuns = 0;
			wickets += wicket;
			if(wickets == gm.WICKETS_SELECTED){
				EndMatch();
			}
		}
	}

	void EndMatch(){
		GameManager gm = GameManager._obj;
		string bestKey = "wickets_" + gm.WICKETS_SELECTED;
		if(gm.GAME_SCORE > PlayerPrefs.GetInt(bestKey)){
			PlayerPrefs.SetInt(bestKey, gm.GAME_SCORE);
		}
		int totalBefore = gm.TOTAL_GAME_SCORE;
		gm.TOTAL_GAME_SCORE += gm.GAME_SCORE;
		PlayerPrefs.SetInt("TOTAL_GAME_SCORE", gm.TOTAL_GAME_SCORE);
		gm.gamePlayCount++;
		gm.ACH_GameScore();
		if(totalBefore <= 10000 && gm.TOTAL_GAME_SCORE > 10000){
			gm.ACH_TotalScore();
		}
		Application.LoadLevel("GameOverScene");
	}

	public void PauseGame(){
		GameManager._obj.b_isGamePaused = true;
		GameManager._obj.PauseGame();
	}

	public void ResumeGame(){
		GameManager._obj.b_isGamePaused = false;
		GameManager._obj.ResumeGame();
	}
}
