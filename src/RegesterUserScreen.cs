/*
 * Handles entering the player's name, filtering it against word lists, registering the device with
 * a server and posting scores. On the intro scene, Start fetches extra words and then takes one of
 * three paths: it registers a stored but unregistered name, opens the entry panel, or greets a
 * registered player. On other scenes it only retries registration when online. The panel is shown
 * by moving it to the origin and hidden by moving it to (10000,10000). A successful registration
 * stores the server key and device id in PlayerPrefs, and every score submission reads them to
 * build its request and hash.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Security.Cryptography;
using SimpleJSON;
using System.Globalization;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RegesterUserScreen : MonoBehaviour {

	/// <summary>
	/// Filled from the device identifier just before each registration request.
	/// </summary>
	private string m_uID;
	public string m_userName;
	
	public string link_register_user;
	public string link_update_score;

	public GameObject EditButn;
	public GameObject WelcomeText;
	string filterStr="Reg User";

	/// <summary>
	/// Paired with the next list by index: a match for entry i is replaced by entry i of the
	/// replacement list, so both must keep equal lengths. Longer words that contain shorter ones
	/// sit earlier, since only the first match is replaced.
	/// </summary>
	List<string> BadWords = new List<string> { "shit", "fuck", "asshole", "bitches", "bitch", "cunt", "cock", "nigger", "bastard", "faggot", "suck", "dick", "crap","blows","fag","ass","gay","chut","choot","lund","land" };
	List<string> addNaughtyWords = new List<string>(){"shoot","fool","animal","dogs","dog","corn","rooster","newbie","plaster","piglet","rock","deck","rap","shows","pig","donkey","happy","bhut","bhoot","leaf","leaf"};
	
	void Start()
	{
		Debug.Log("Is player registered  :  "+PlayerPrefs.GetInt("P_REGISTEREDUSER"));
		if(!GameManager._obj.b_editName)
		{
			if(Application.loadedLevelName=="IntroScene")
			{
				if(!GameManager._obj.m_isBadWordsFetched && ThirdParties.i.IsInternetAvailable())
				{
					StartCoroutine(GetBadwordsList());
				}

				if(PlayerPrefs.GetInt("P_REGISTEREDUSER")==0)
				{
					// A stored name of three or more characters counts as already entered, so
					// registration is retried without showing the panel.
					if(PlayerPrefs.GetString("m_pname").Length>2)
					{
						GameManager._obj.m_userName=PlayerPrefs.GetString("m_pname");
						m_RegisterGamer();
					}
					else
					{
						transform.GetComponent<RectTransform>().anchoredPosition=new Vector2(0,0);
					}
				}
				else
				{
					ShowUserName();
					transform.GetComponent<RectTransform>().anchoredPosition=new Vector2(10000,10000);
				}
			}

			else if(ThirdParties.i.IsInternetAvailable())
			{
				if(PlayerPrefs.GetInt("P_REGISTEREDUSER")==0 && PlayerPrefs.GetString("m_pname").Length>2)
				{
					m_RegisterGamer();
				}
			}
		}
	}

	IEnumerator GetBadwordsList()
	{
		WWW _www=new WWW("http://www.telretix.com/0mobile/badwords/bn.json");
		yield return _www;
		
		if(_www.error != null)
		{
			Debug.Log("Errror  bad words data   :  "+_www.error.ToString());
		}
		
		else if(_www != null)
		{
			JSONNode jd = JSON.Parse(_www.text);
			Debug.Log("Success  bad words data   :  "+_www.text); 
			
			// New words are appended only when not already present, and a replacement is appended
			// only while that list is shorter, which keeps the two lists paired. With 21 entries
			// each, a new word makes 22 and 22; a duplicate adds to neither.
			if(jd["Badwords"].Count>0)
			{
				// Set once a non-empty list arrives, so later Starts skip the download.
				GameManager._obj.m_isBadWordsFetched=true;
				
				for(int i=0;i<jd["Badwords"].Count;i++)
				{
					if(BadWords.IndexOf(jd["Badwords"][i])==-1)
					{
						BadWords.Add(jd["Badwords"][i]);
					}
					
					if(addNaughtyWords.Count<BadWords.Count)
					{
						addNaughtyWords.Add(jd["Naughtywords"][i]);
					}
				}
			}
		}
		
	}

	void ShowUserName()
	{
		if(Application.loadedLevelName=="IntroScene")
		{
			string _name = ToTitleCase(PlayerPrefs.GetString("m_pname"));		
			
			// Remove cuts everything from maxNameLength on; with a limit of 8, "alexandria"
			// becomes "Alexandria" and shows as "Alexandr..".
			if(_name.Length>GameManager._obj.maxNameLength)
			{
				_name = _name.Remove(GameManager._obj.maxNameLength,_name.Length-GameManager._obj.maxNameLength);
				_name+="..";
			}
			
			EditButn.SetActive(true);
			WelcomeText.SetActive(true);
			WelcomeText.GetComponent<Text>().text="Welcome "+_name;
		}
	}

	public void HideEnterNameBg()
	{
		GameManager._obj.m_isEnterNameOn=false;
		transform.GetComponent<RectTransform>().anchoredPosition=new Vector2(10000,10000);
	}

	public void EditName()
	{
		GameManager._obj.m_isEnterNameOn=true;
		transform.GetComponent<RectTransform>().anchoredPosition=new Vector2(0,0);
	}

	private string ToTitleCase(string input)
	{
		return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(input);
	}

	public void ContinueGame()
	{
		EditButn.SetActive(true);
		GameManager._obj.b_editName=false;
		WelcomeText.SetActive(true);
		
		string _text=GameManager._obj.m_userName;
		
		// Contains and Replace are case-sensitive, and the loop stops after the first matching
		// word, so every occurrence of that word is swapped while other listed words stay.
		for (int i = 0; i <BadWords.Count; i++)
		{
			if (_text.Contains(BadWords[i]))
			{
				var word = BadWords[i];				
				Debug.Log("********************************************" + _text);				
				_text = _text.Replace(word, addNaughtyWords[i]);
				
				int counter=0;
				// Strips leading spaces and tabs; j-- keeps the index at 0 after each removal so
				// the new first character is checked, and any other character ends the loop.
				for(int j=0;j<_text.Length;j++)
				{
					if(_text[j]==' ' || _text[j]=='\t')
					{
						counter++;
						_text=_text.Remove(j--,1);
						Debug.Log("*************Spacecccc****************** :  "+counter);
					}
					else
					{
						break;
					}
				}
				
				// Three or more leading blanks replace the whole name, e.g. "   Sam" becomes
				// "???", while "  Sam" becomes "Sam".
				if(counter>=3)
				{
					_text="???";
				}
				Debug.Log("<<<<<<<----------    name string   ------->>>>>>>>>>>>>>>>>>>> :  " + _text);
				break;
			}
		}

		// Repeats the strip for names that matched no listed word; after the pass above it finds
		// nothing left to remove.
		int counterNew=0;
		for(int j=0;j<_text.Length;j++)
		{
			if(_text[j]==' ' || _text[j]=='\t')
			{
				counterNew++;
				_text=_text.Remove(j--,1);
				Debug.Log("*************Spacecccc****************** :  "+counterNew);
			}
			else
			{
				break;
			}
		}
		
		if(counterNew>=3)
		{
			_text="???";
		}

		GameManager._obj.m_userName=_text;
		m_userName=GameManager._obj.m_userName;
		transform.GetComponent<RectTransform>().anchoredPosition=new Vector2(10000,10000);
		PlayerPrefs.SetString("m_pname",GameManager._obj.m_userName);
		ShowUserName();

		GameManager._obj.b_editName=false;
		// Registration reads the name from GameManager, so it runs after the filtered name is
		// stored there.
		m_RegisterGamer();

		// Overwrites the greeting ShowUserName just set, using the filtered name without title
		// case and with "..." instead of "..".
		if(_text.Length>GameManager._obj.maxNameLength)
		{
			_text = _text.Remove(GameManager._obj.maxNameLength,_text.Length-GameManager._obj.maxNameLength);	
			_text+="...";
		}

		WelcomeText.GetComponent<Text>().text="Welcome "+_text;
	}

	public void m_SubmitScore()
	{
		StartCoroutine(SubmitScore(1));
		StartCoroutine(SubmitScore(3));
		StartCoroutine(SubmitScore(5));
		StartCoroutine(SubmitScoreDaily("1",0,"0"));
		StartCoroutine(SubmitScoreDaily("3",0,"0"));
		StartCoroutine(SubmitScoreDaily("5",0,"0"));
	}

	/// <summary>
	/// Hashes the score's string form followed by the key as ASCII with SHA-1 and returns 40
	/// lowercase hex digits. A score of 0 hashes the text "0" plus the key, and the digest depends
	/// on how float.ToString formats the value.
	/// </summary>
	string GetHashKey(float score,string key)
	{
		string str = score.ToString() + key;
		
		Debug.Log("m_data  :  "+score.ToString());
		
		
		System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding ();
		System.Security.Cryptography.SHA1Managed sha1 = new System.Security.Cryptography.SHA1Managed ();
		byte[] result = sha1.ComputeHash (ascii.GetBytes (str));
		
		str = System.BitConverter.ToString (result).Replace ("-", string.Empty).ToLowerInvariant ();
		
		Debug.Log("str  :  "+str.ToString());
		
		return str;
	}

	IEnumerator SubmitScoreDaily(string level,int score,string balls)
	{
		string m_hash_key = GetHashKey(score,PlayerPrefs.GetString("m_key"));
		string m_did=PlayerPrefs.GetString("m_did");
		string m_name=PlayerPrefs.GetString("m_pname");
		string m_score=score.ToString();
		string m_balls=balls;
		
		
		JSONObject jsonString = new JSONObject();
		jsonString.AddField("dId", m_did);
		jsonString.AddField("pName", m_name);
		jsonString.AddField("score", m_score);
		jsonString.AddField("ball", m_balls);
		jsonString.AddField("hash",m_hash_key);
		// Marks the request as daily; unlike SubmitScore, the level is sent as a string and the
		// score is the value passed in, which m_SubmitScore always passes as 0.
		jsonString.AddField("daily","1");
		jsonString.AddField("level",level);
		
		Debug.Log(filterStr+"  SubmitScoreDaily jsonString: "+jsonString);
		
		
		// WWW with a body sends a POST, and ASCII encoding turns any non-ASCII character in the
		// name into '?'.
		byte[] pData = System.Text.Encoding.ASCII.GetBytes(jsonString.ToString());
		
		WWW request = new WWW(link_update_score, pData);
		
		yield return request;
		
		if(request.error!=null)
		{
			Debug.Log(filterStr+"  update ScoreDaily error: "+request.error.ToString());
		}
		else
		{
			// Only a successful reply sets this flag; failures are logged and not retried here.
			PlayerPrefs.SetInt("DAILY_SUBMIT",1);

			Debug.Log(filterStr+"******************daily score update success*******************"+request.text.ToString());
		}
	}

	IEnumerator SubmitScore(int level)
	{		
		// Reads GAME_SCORE_NEW when the coroutine starts, before its first yield, so later score
		// changes do not affect this request.
		string m_hash_key = GetHashKey(GameManager._obj.GAME_SCORE_NEW,PlayerPrefs.GetString("m_key"));		
		string m_did=PlayerPrefs.GetString("m_did");
		string m_name=PlayerPrefs.GetString("m_pname");
		string m_score=GameManager._obj.GAME_SCORE_NEW.ToString();
		string m_balls="0";
		
		Debug.Log("hash  :  "+m_hash_key);

		JSONObject jsonString = new JSONObject();
		jsonString.AddField("dId", m_did);
		jsonString.AddField("pName", m_name);
		jsonString.AddField("score", m_score);
		jsonString.AddField("ball", m_balls);
		jsonString.AddField("hash",m_hash_key);
		jsonString.AddField("level",level);
  	
		Debug.Log(filterStr+"  link_update_score jsonString: "+jsonString);

		byte[] pData = System.Text.Encoding.ASCII.GetBytes(jsonString.ToString());

		WWW request = new WWW(link_update_score, pData);

		yield return request;
	    
		if(request.error!=null)
		{
			Debug.Log(filterStr+"  update_score   request error: "+request.error.ToString());
		}
		else
		{
			Debug.Log(filterStr+"******************score update success*******************"+request.text.ToString());
		}
	}
	
	/// <summary>
	/// Each call starts a separate request, so repeated calls can overlap.
	/// </summary>
	public void m_RegisterGamer()
	{
		StartCoroutine(RegisterUser());
	}
	
	IEnumerator RegisterUser()
	{
		m_uID = SystemInfo.deviceUniqueIdentifier;
		
		JSONObject jsonString = new JSONObject();
		jsonString.AddField("uid", m_uID);
		jsonString.AddField("pName", GameManager._obj.m_userName);
		
		Debug.Log(filterStr+"jsonString--------register  : "+jsonString.ToString());
		
		byte[] pData = System.Text.Encoding.ASCII.GetBytes(jsonString.ToString());
		
		WWW request = new WWW(link_register_user, pData);
		
		yield return request;
		
		if(request.error!=null)
		{
			Debug.Log(filterStr+"-------------register error--------: "+request.error.ToString());
		}
		else
		{
			Debug.Log(filterStr+"******************registration success*******************");
			JSONNode jd = JSON.Parse(request.text);
			
			// An error or a reply without a true "result" leaves P_REGISTEREDUSER at 0, so a later
			// Start with a stored name of three or more characters tries again.
			if(jd["result"].AsBool)
			{
				PlayerPrefs.SetInt("P_REGISTEREDUSER",1);
				string m_key=jd["data"]["key"].Value;
				string m_did=jd["data"]["dId"].Value;
				string m_name=jd["data"]["name"].Value;
				
				PlayerPrefs.SetString("m_key",m_key);
				PlayerPrefs.SetString("m_did",m_did);

				transform.GetComponent<RectTransform>().anchoredPosition=new Vector2(10000,10000);
				// Scores are submitted only after the key and device id they read have been
				// stored.
				m_SubmitScore();
			}
		}
	}
}
