/*
 * Stores the world position of the screen's top-right corner in GameManager.SCREEN_SIZE.
 */
using UnityEngine;

public class SetViewPort : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		GameManager._obj.SCREEN_SIZE = GetComponent<Camera>().ScreenToWorldPoint(new Vector2(Screen.width,Screen.height));
		 Debug.Log("GameManager._obj.SCREEN_SIZE   :  "+GameManager._obj.SCREEN_SIZE);
		
	}
}
