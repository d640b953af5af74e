/*
 * Shows five star children, filled up to the earned count and switched to the empty sprite beyond
 * it. In animated mode the count comes from the current game's wickets and score; otherwise it
 * comes from the score saved under wickets_ plus num_wickets.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarController : MonoBehaviour {
	
	public int num_wickets;
	int stars_achieved;
	int[] starThresholds;
	public Sprite emptyStarSprite;
	public bool b_animatedStars;
	// Use this for initialization
	void Start () {
		
		if(b_animatedStars){ 
			num_wickets = GameManager._obj.WICKETS_SELECTED;
		}
		starThresholds = new int[5];
		stars_achieved = GetStarCount();
		
		
		for(int i = 0 ; i < 5 ; i++){
			if(i <= stars_achieved-1)
			{
				transform.GetChild(i).gameObject.SetActive(true);
			}
		else 
			{
				Image[] imageArray = transform.GetChild(i).gameObject.GetComponentsInChildren<Image>();
			foreach(Image img in imageArray)
				{
					img.sprite = emptyStarSprite;
				} 
			}
		}
		
	}
	
	
	int GetStarCount()
	{
		int total_score = 0;
		if(!b_animatedStars){
			total_score = PlayerPrefs.GetInt("wickets_"+num_wickets);
		}
			
		else{
			total_score = GameManager._obj.GAME_SCORE;
		}
		if(num_wickets == 1) 
		{
			starThresholds = GameManager._obj.WICKET_STAR_1; 
		}
		else if(num_wickets == 3)
		{
			starThresholds = GameManager._obj.WICKET_STAR_3; 
		}
		else if(num_wickets == 5)
		{
			starThresholds = GameManager._obj.WICKET_STAR_5; 
		}
			
		// The count is the highest threshold index reached plus one, with a floor of one unless
		// the score is 0: thresholds 10, 20, 30, 40, 50 and score 25 give 2, score 5 gives 1, and
		// score 0 gives 0.
		int starCount = 1;  
		for(int i=0;i<5;i++){ 
			if(total_score >= starThresholds[i])
				{ 
			starCount = i+1;
				}
		} 
		if(starCount > 5)
		starCount = 5; 
		if(total_score == 0)
			starCount = 0; 
		
		
		Debug.Log("num_wickets  :  "+num_wickets+"   stars   :  "+starCount);
		return starCount;
	}
}
