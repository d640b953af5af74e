/*
 * Shows a pulsing icon for one game from a shared list and opens that game's link when tapped.
 * Each Start advances the shared index in ThirdParties, wrapping at totalYoyoGames, so successive
 * instances show successive games. The texture is applied half a second later.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class YoYoController : MonoBehaviour {
	private float counter;
	private float scaleX;
	private float scaleY;
	
	private float posY;
	
	public static YoYoController _obj;
	public GameObject rope;

	private float _size;
	
	void Start () {
		_size=1f;
		_obj=this;
		
		ThirdParties.i.showYoyoCounter++;
		if(ThirdParties.i.showYoyoCounter==ThirdParties.i.totalYoyoGames)
		{
			ThirdParties.i.showYoyoCounter=0;
		}

		if(ThirdParties.i.yoyoGamesList.Count>0)
		{
			Invoke("GetTextureForYoYo",0.5f);
		}

	}

	public void GetTextureForYoYo()
	{
		if(ThirdParties.i.YoYoActive==1)
		{
			if(ThirdParties.i.yoyoGamesList[ThirdParties.i.showYoyoCounter].image!=null)
			{
				Texture2D tex = (Texture2D)ThirdParties.i.yoyoGamesList[ThirdParties.i.showYoyoCounter].image;
				Sprite sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
				transform.GetComponent<Image>().sprite = sprite;
				rope.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-53f, -191f),1f).SetEase(Ease.InOutBack);
			}
		}
	}
	
	void Update () {
		
		counter += 0.01f;
		
		// With _size at 1, each axis stays between 1.0 and 1.1; sine on X and cosine on Y keep the
		// two axes a quarter cycle apart.
		scaleX = (Mathf.Sin(counter*10) + _size) / 2 * 0.1f + _size;
		scaleY = (Mathf.Cos(counter*10) + _size) / 2 * 0.1f + _size;
		
		transform.localScale = new Vector3(scaleX,scaleY,1f);
		
		// One cycle takes 0.2π of counter, about 63 frames at 0.01 per frame, so resetting at 10π
		// falls on a cycle boundary without a visible jump.
		if (counter > 2 * Mathf.PI*5) {
			
			counter = 0.0f;
		}
		
	}

	public void OnYoyoClicked()
	{
		string link=ThirdParties.i.yoyoGamesList[ThirdParties.i.showYoyoCounter].game_Link;
		ThirdParties.i.FlurryEvents("Yoyo Click: "+ThirdParties.i.yoyoGamesList[ThirdParties.i.showYoyoCounter].game_Name);
		ThirdParties.i.GA_LogScreen("Yoyo Click: "+ThirdParties.i.yoyoGamesList[ThirdParties.i.showYoyoCounter].game_Name);

		Application.OpenURL(link);
	}
		
}
