/*
 * Turns on the player object that matches the team code held in GameManager.
 */
using UnityEngine;


public class PlayerSelection : MonoBehaviour {
	/// <summary>
	/// Index order must follow the codes tested in Awake, from IND at 0 to WI at 7, so eight or
	/// more elements are needed.
	/// </summary>
	public GameObject[] players;

	void Awake(){
		// A code that matches none of the eight activates nothing.
		if(GameManager._obj.SELECTED_TEAM == "IND")
			players[0].SetActive(true);
		else if(GameManager._obj.SELECTED_TEAM == "PAK")
			players[1].SetActive(true);
		else if(GameManager._obj.SELECTED_TEAM == "AUS")
			players[2].SetActive(true);
		else if(GameManager._obj.SELECTED_TEAM == "ENG")
			players[3].SetActive(true);
		else if(GameManager._obj.SELECTED_TEAM == "NZ")
			players[4].SetActive(true);
		else if(GameManager._obj.SELECTED_TEAM == "SA")
			players[5].SetActive(true);
		else if(GameManager._obj.SELECTED_TEAM == "SL")
			players[6].SetActive(true);
		else if(GameManager._obj.SELECTED_TEAM == "WI")
			players[7].SetActive(true);
			
	}


}
