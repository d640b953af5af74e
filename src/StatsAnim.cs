using UnityEngine;

public class StatsAnim : MonoBehaviour {
	
	public float Amount;
	float counter;

	// Use this for initialization
	void Start () {
		// This is one twenty-fifth of Amount, e.g. 100 gives 4.
		counter = Amount / 25; 
	}
	 
}
