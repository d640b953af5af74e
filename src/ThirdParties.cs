/*
 * Wraps the ad, analytics and achievement calls that the game makes through the static i. It also
 * holds the settings and lists that the promo and IPL screens read. The interstitial takes two
 * steps: RequestInterstitial loads it and marks it loaded, and ShowInterstitial uses up that mark.
 * Both analytics methods send a custom event, and only the event's name tells them apart.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using System.Collections.Generic;

/// <summary>
/// Ads, promotions, analytics and achievements, and the caches of the IPL screens; kept across
/// scenes like GameManager, so a later copy destroys its own GameObject.
/// </summary>
public class ThirdParties : MonoBehaviour {

	public static ThirdParties i;
	public int isPromoAdActive;
	public int isFullscreenAdActive;
	public int isBannerActiveOutgame;
	public int YoYoActive;
	public int interstitialFrequency;
	public int totalYoyoGames;
	public List<PromoGame> fullscreenPromoList = new List<PromoGame>();
	public List<YoyoGame> yoyoGamesList = new List<YoyoGame>();
	public int showYoyoCounter;
	public bool b_isInterstitialLoaded = false;
	public bool b_isViewResultOn = false;
	public bool b_isTeamViewOn = false;
	public List<IPLHistoryData> iplHistoryData = new List<IPLHistoryData>();
	public List<IPLPointsTable> iplPointsTable = new List<IPLPointsTable>();

	public class PromoGame {
		public Texture image;
		public string pkg_id;
	}

	public class YoyoGame {
		public Texture image;
		public string game_Link;
		public string game_Name;
	}

	public class IPLHistoryData {
		public string season;
		public string winner;
		public string runnerup;
		public string date;
		public string result;
	}

	public class IPLPointsTable {
		public string TeamName;
		public string Match;
		public string Won;
		public string Lost;
		public string Tied;
		public string NoResult;
		public string Points;
		public string RunRate;
	}

	void Awake(){
		// The bool conversion treats a destroyed instance like null, so a new copy takes over in
		// that case.
		if(i){
			Destroy(this.gameObject);
		}else{
			i = this;
			DontDestroyOnLoad(this);
		}
	}

	public bool IsInternetAvailable(){
		// Carrier data and a local network both count as available.
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	public void GA_LogScreen(string screen){
		Analytics.CustomEvent("GA", new Dictionary<string, object>{ { "screen", screen } });
	}

	public void FlurryEvents(string eventName){
		Analytics.CustomEvent("Flurry", new Dictionary<string, object>{ { "event", eventName } });
	}

	public void ReportAchievements(string id, string title, int points){
		Debug.Log("Achievement : " + title + " " + points);
		// Progress is always 100, so each report marks the achievement complete; the points only
		// go to the log.
		Social.ReportProgress(id, 100.0, success => Debug.Log("Achievement reported : " + success));
	}

	public void RequestInterstitial(){
		Advertisement.Load("interstitial");
		// The flag is set as soon as Load is called, with no wait for a result.
		b_isInterstitialLoaded = true;
	}

	/// <summary>
	/// Only a loaded interstitial is shown; showing it uses it up.
	/// </summary>
	public void ShowInterstitial(){
		if(b_isInterstitialLoaded){
			Advertisement.Show("interstitial");
			b_isInterstitialLoaded = false;
		}
	}

	public void ShowBanner(){
		Advertisement.Banner.Show("banner");
	}

	public void HideBanner(){
		Advertisement.Banner.Hide();
	}
}
