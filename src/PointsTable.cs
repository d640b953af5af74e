/*
 * Downloads the points table as a JSON array, turns each element into an IPLPointsTable row in the
 * shared ThirdParties list, and writes the first eight rows into the UI strips. SetPointsTableData
 * runs only after a successful parse, so on a failed request the strips keep their scene text.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using UnityEngine.UI;

public class PointsTable : MonoBehaviour {
	
		
	/// <summary>
	/// Scratch fields reused for every row while parsing; afterwards they hold only the last row's
	/// values.
	/// </summary>
	private string teamName = string.Empty;
	private string match = string.Empty; 
	private string won = string.Empty;
	private string lost = string.Empty;
	private string tied = string.Empty; 
	private string nr = string.Empty;
	private string points = string.Empty; 
	private string runrate = string.Empty; 
	public GameObject[] StripArray;
	
	void Start () { 
		// A new list each time the component starts means rows from an earlier load are never
		// appended to.
		ThirdParties.i.iplPointsTable = new System.Collections.Generic.List<ThirdParties.IPLPointsTable>(); 
		StartCoroutine(FetchPointsTable());
	}
	
	
	IEnumerator FetchPointsTable()
	{
		string url = "http://www.cricketstats.example/0mobile/dynamic/iplcricket/php/iplpointstable.php";
		
		WWW request = new WWW(url);
		// Yielding the WWW object suspends the coroutine until the download finishes or fails.
		yield return request;
		
		if (request.error != null)
		{
			Debug.Log( "*******points table errrorr***********"+ request.error.ToString());
		}
	  else
	    {
		Debug.Log("*******points table success***********" + request.text.ToString()); 
		JSONNode jd = JSON.Parse(request.text); 
		// Each element becomes one row, in the order the response lists them. Missing keys are
		// converted to strings and are not checked.
		for(int i=0; i<jd.Count; i++)
			{   
				teamName = jd[i]["TeamName"];
				match = jd[i]["Match"];  
				won = jd[i]["Won"];  
				lost = jd[i]["Lost"] ; 
				tied = jd[i]["Tied"] ;
				nr = jd[i]["NoResult"] ; 
				points = jd[i]["Points"] ; 
				runrate = jd[i]["RunRate"] ;  
				
				ThirdParties.i.iplPointsTable.Add(new ThirdParties.IPLPointsTable{ TeamName = teamName ,Match = match, Won = won , Lost = lost, Tied = tied, NoResult = nr , Points = points , RunRate =runrate });
			}
			SetPointsTableData();
		}
	}
	
	void SetPointsTableData(){
			// Row i goes to strip i with rank i+1; children 0 to 8 of each strip take rank, team,
			// match, won, lost, tied, no result, points and run rate, so StripArray and the list
			// each need at least eight entries.
			for(int i = 0 ; i < 8 ;  i++){ 
				StripArray[i].transform.GetChild(0).GetComponent<Text>().text = (i+1).ToString(); 
				StripArray[i].transform.GetChild(1).GetComponent<Text>().text = ThirdParties.i.iplPointsTable[i].TeamName; 
				StripArray[i].transform.GetChild(2).GetComponent<Text>().text = ThirdParties.i.iplPointsTable[i].Match; 
				StripArray[i].transform.GetChild(3).GetComponent<Text>().text = ThirdParties.i.iplPointsTable[i].Won; 
				StripArray[i].transform.GetChild(4).GetComponent<Text>().text = ThirdParties.i.iplPointsTable[i].Lost ;
				StripArray[i].transform.GetChild(5).GetComponent<Text>().text = ThirdParties.i.iplPointsTable[i].Tied ;
				StripArray[i].transform.GetChild(6).GetComponent<Text>().text = ThirdParties.i.iplPointsTable[i].NoResult; 
				StripArray[i].transform.GetChild(7).GetComponent<Text>().text = ThirdParties.i.iplPointsTable[i].Points; 
				StripArray[i].transform.GetChild(8).GetComponent<Text>().text = ThirdParties.i.iplPointsTable[i].RunRate; 
			} 
	}
}
