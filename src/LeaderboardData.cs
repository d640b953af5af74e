/*
 * Hides the leaderboard panel and clears GameManager's leaderboard flag; Awake makes the latest
 * instance _obj.
 */
using UnityEngine;

public class LeaderboardData : MonoBehaviour {

	public static LeaderboardData _obj;
	public GameObject leaderboardPanel;

	void Awake(){
		_obj = this;
	}

	public void HideLeaderboard(){
		leaderboardPanel.SetActive(false);
		GameManager._obj.b_isLeaderboardOn = false;
	}
}
