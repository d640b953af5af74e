/*
 * Shows a cross-promotion panel at most once per session and cycles through the promo list across
 * launches. Start checks the promo switch, the session flag in GameManager, connectivity and
 * registration. It then loads the current promo image and schedules ShowAds. ShowAds pops the
 * panel and advances the persisted "FULL_COUNT" index, so OnClickYes must step back one entry to
 * find the ad on screen.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class FullScreenAd : MonoBehaviour
{
	public Image gameIcon;
	public GameObject FullScreenAdd;
	public static FullScreenAd _instance=null;

	// Use this for initialization
	void Start ()
	{
		_instance=this;

		if(ThirdParties.i.isPromoAdActive==0)
		{
			return;
		}

		Debug.Log("ThirdParties.i.fullscreenPromoList    :    "+ThirdParties.i.fullscreenPromoList.Count);

		// The list can be shorter than when the index was saved, so an out-of-range index restarts
		// at the first entry.
		if(PlayerPrefs.GetInt("FULL_COUNT") >= ThirdParties.i.fullscreenPromoList.Count)
		{
			PlayerPrefs.SetInt("FULL_COUNT",0);
		}

		if(!GameManager._obj.b_fullScreenGameShown && ThirdParties.i.IsInternetAvailable() && ThirdParties.i.fullscreenPromoList.Count>0 && PlayerPrefs.GetInt("P_REGISTEREDUSER")==1)
		{
				if(ThirdParties.i.fullscreenPromoList[PlayerPrefs.GetInt("FULL_COUNT")].image!=null)
				{
					// Set only once an image exists, so a promo whose image has not loaded leaves
					// a later Start free to try again.
					GameManager._obj.b_fullScreenGameShown=true;
					Texture2D tex = (Texture2D)ThirdParties.i.fullscreenPromoList[PlayerPrefs.GetInt("FULL_COUNT")].image;
					Sprite sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
					gameIcon.sprite=sprite;
					Invoke("ShowAds",0.5f);
				}
		}
	}

	public void ShowAds()
	{
		transform.GetComponent<RectTransform>().DOScale(new Vector2(1,1),0.1f).SetEase(Ease.OutBack);
		// Advance to the next promo and wrap at the end; with 3 promos, showing index 2 makes the
		// count 3, which becomes 0.
		PlayerPrefs.SetInt("FULL_COUNT",PlayerPrefs.GetInt("FULL_COUNT")+1);
		
		if(PlayerPrefs.GetInt("FULL_COUNT") == ThirdParties.i.fullscreenPromoList.Count)
		{
			PlayerPrefs.SetInt("FULL_COUNT",0);
		}

		FullScreenAdd.SetActive(true);
		GameManager._obj.b_isFullScreenOn=true;
	}

	public void HideAdds()
	{
		GameManager._obj.b_isFullScreenOn=false;

		if(FullScreenAdd)
		{
			FullScreenAdd.SetActive(false);
		}
	}

	public void OnClickNo()
	{
		Debug.Log("-----No Clicked-----");
		ThirdParties.i.GA_LogScreen("FULL SCREEN GAME AD NO");
		transform.GetComponent<RectTransform>().DOScale(new Vector2(0,0),0.2f).SetEase(Ease.InBack);
	}

	public void OnClickYes()
	{
		ThirdParties.i.GA_LogScreen("FULL SCREEN GAME AD YES");
		PlayerPrefs.SetInt("ADS_CLICKED",1);
		
		// The count already points past the shown ad; 0 means the last entry was shown and the
		// index wrapped, e.g. index 2 with 3 promos.
		if(PlayerPrefs.GetInt("FULL_COUNT") > 0)
		{
			Application.OpenURL("market://details?id="+ThirdParties.i.fullscreenPromoList[PlayerPrefs.GetInt("FULL_COUNT")-1].pkg_id);
		}
		else
		{
			Application.OpenURL("market://details?id="+ThirdParties.i.fullscreenPromoList[ThirdParties.i.fullscreenPromoList.Count-1].pkg_id);
		}
		transform.GetComponent<RectTransform>().DOScale(new Vector2(0,0),0.25f).SetEase(Ease.InBack);
	}
}
