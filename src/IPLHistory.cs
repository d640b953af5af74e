/*
 * Fills a scrolling list with past season results. Start reuses the list cached on ThirdParties.i
 * when it has entries; otherwise a coroutine downloads JSON and, if the request fails, parses the
 * bundled Resources text asset iplhistory instead. Either way each element of the "winners" array
 * becomes an IPLHistoryData in the shared cache, and SetHistoryData then creates one strip per
 * entry under _parent. Because the cache lives on ThirdParties, later visits to this scene skip
 * the download.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SimpleJSON;

public class IPLHistory : MonoBehaviour {
    public GameObject _historyStrip;
    public GameObject _parent;

    public RectTransform _scorllRect;

    private string season;
    private string winner;
    private string runnerup;
    private string date;
    private string result;

	void Start (){
        // The cached list must already exist (not null), because Count is read before anything
        // assigns it here.
        if(ThirdParties.i.iplHistoryData.Count == 0){
			StartCoroutine(LoadIPLHistory());
        }else{
            SetHistoryData();
        }
	}

    IEnumerator LoadIPLHistory()
    {
		string url = "http://www.cricket-studio.example/0mobile/dynamic/iplcricket/iplhistory.json";
        WWW _www = new WWW(url);
        // Yielding the WWW suspends the coroutine until the request finishes; a non-null error
        // means it failed.
        yield return _www;
        if (_www.error != null)
        {
            Debug.Log("IPL HIstory Data  Error :  " + _www.error.ToString());
            TextAsset mydata = Resources.Load("iplhistory") as TextAsset;
            JSONNode jd = JSON.Parse(mydata.text);

            Debug.Log("===============    :   " + jd["IPL"]);
            // A fresh list replaces the cache, so a reload never appends duplicates to earlier
            // entries.
            ThirdParties.i.iplHistoryData = new System.Collections.Generic.List<ThirdParties.IPLHistoryData>();
            // An empty or missing "winners" array leaves the cache empty and builds no strips, so
            // the next Start downloads again.
            if (jd["winners"].Count > 0)
            {
                for (int i = 0; i < jd["winners"].Count; i++)
                {
                    season = jd["winners"][i]["season"];
                    winner = jd["winners"][i]["winner"];
                    runnerup = jd["winners"][i]["runnerup"];
                    date = jd["winners"][i]["season"];
                    result = jd["winners"][i]["result"];

                    ThirdParties.i.iplHistoryData.Add(new ThirdParties.IPLHistoryData() { season = season, winner = winner, runnerup = runnerup, date = date, result = result });
                }
                SetHistoryData();
            }
        }
        else
        {
            Debug.Log("IPL History Data Success :  " + _www.text);
            ThirdParties.i.iplHistoryData = new System.Collections.Generic.List<ThirdParties.IPLHistoryData>();
            JSONNode jd = JSON.Parse(_www.text);
            if (jd["winners"].Count > 0)
            {
                for (int i = 0; i < jd["winners"].Count; i++)
                {
                    season = jd["winners"][i]["season"];
                    winner = jd["winners"][i]["winner"];
                    runnerup = jd["winners"][i]["runnerup"];
                    date = jd["winners"][i]["season"];
                    result = jd["winners"][i]["result"];

                    ThirdParties.i.iplHistoryData.Add(new ThirdParties.IPLHistoryData() { season = season, winner = winner, runnerup = runnerup, date = date, result = result });
                }
                SetHistoryData();
            }
        }
    }

    void SetHistoryData()
    {
        // The first four rows fit without scrolling, and each further row adds 63 units of height:
        // 10 entries give 6 × 63 = 378.
        if (ThirdParties.i.iplHistoryData.Count > 4)
        {
            int extraCount = ThirdParties.i.iplHistoryData.Count - 4;
            _scorllRect.sizeDelta = new Vector2(0, 63 * extraCount);
        }
        for (int i = 0;i<ThirdParties.i.iplHistoryData.Count;i++)
        {
            GameObject go = Instantiate(_historyStrip, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            go.transform.SetParent(_parent.transform);
            // The strip prefab's children 0 to 3 must each carry a Text, filled in order with
            // winner, runnerup, date and result.
            go.name = i.ToString();
            go.transform.localScale = new Vector3(1, 1, 1);
            
            go.transform.GetChild(0).GetComponent<Text>().text = ThirdParties.i.iplHistoryData[i].winner;
            go.transform.GetChild(1).GetComponent<Text>().text = ThirdParties.i.iplHistoryData[i].runnerup;
            go.transform.GetChild(2).GetComponent<Text>().text = ThirdParties.i.iplHistoryData[i].date;
            go.transform.GetChild(3).GetComponent<Text>().text = ThirdParties.i.iplHistoryData[i].result;
        }
    }
}
