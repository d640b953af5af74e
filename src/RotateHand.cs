/*
 * When a collider named ballHit enters this trigger, the ball is destroyed, TEMP_SCORE zeroed,
 * UpdateScore(0,1) called and the bowled sound played, while the parent Animator shows catch for
 * one second, then normal.
 */
using UnityEngine;

public class RotateHand : MonoBehaviour {
	Animator anim;
	// Use this for initialization
	void Start () {
		anim = transform.parent.GetComponent<Animator>();
	}
	
	void  OnTriggerEnter2D(Collider2D _col){ 
		if(_col.name == "ballHit"){ 
			Debug.Log ("*********************111111********************");
			GameObject.Destroy(_col.gameObject);
			PlayerController._obj.TEMP_SCORE = 0; 
			PlayerController._obj.UpdateScore(0,1);
			SoundManagaer._obj.PlayBowledSound();
			StopAnimation();
			anim.SetBool("catch", true);
			Invoke("BackToNormal",1);
			
		}
	}
	void BackToNormal(){
		StopAnimation();
		anim.SetBool("normal", true);
	}
	/// <summary>
	/// Clearing both flags first leaves at most one of catch and normal set.
	/// </summary>
	void StopAnimation(){
		anim.SetBool("catch", false);
		anim.SetBool("normal", false);
	}
}
