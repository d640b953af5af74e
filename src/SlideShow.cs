/*
 * Cycles sprites on one object: slides in to x 0 with the next sprite, holds four seconds, slides
 * out to x 3, then slides in again; b_playForward picks each step.
 */
using DG.Tweening;
using UnityEngine;

public class SlideShow : MonoBehaviour 
{
	public Sprite[] _sprites;
	public GameObject currentObj;
	GameObject nextObj;
	bool b_delay = false;
	bool b_playForward = false;
	int index = 0; 
	int max; 
    void Start()
    {
		max = _sprites.Length;
		ForwardTween();
    }
	
	public void SlideShowCompleted(GameObject currentObject)
	{
		currentObj = currentObject;
		
		if(b_playForward){ 
			Invoke("ReverseTween", 4);
		}
		else { 
			Invoke("ForwardTween", 0);
		}
	}
	
	void ForwardTween(){  
		// Incrementing before use makes index 1 the first sprite shown; with three sprites the
		// order is 1, 2, 0, 1.
		index++;  
		if(index >= max){ 
			index = 0;
		} 
		currentObj.GetComponent<SpriteRenderer>().sprite = _sprites[index]; 
		b_playForward = !b_playForward;
		currentObj.transform.DOMoveX(0, 0.5f).SetEase(Ease.Linear).OnComplete(()=> SlideShowCompleted(currentObj));
	}
	
	void ReverseTween(){  
		b_playForward = !b_playForward;
		currentObj.transform.DOMoveX(3, 0.5f).SetEase(Ease.Linear).OnComplete(()=>SlideShowCompleted(currentObj));
	}
}
