/*
 * Fetches leaderboard rows from a server script and shows only part of the top row in an NGUI
 * label. Update starts GetScores when refresh is set. GetScores builds the query URL, splits the
 * response on backslashes into scores and calls NGUIScorePrint. NGUIScorePrint reads scores[0]
 * with no scriptEnabled check and leaves scores as fetched.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

using System.Collections.Generic;


public class DisplayLeaderBoardNGuiNew1 : MonoBehaviour {
	
	public bool scriptEnabled = false;
	public string phpScriptFolder = "http://example.com/leaderboard/";
	public int cellWidth = 100;
	public string sortBy = "var0";
	public int start = 0;
	public int count = 100;
	public string[] condition;
	public string[] exclusionList = new string[] {"id"};
	public string direction = "DESC"; // "ASC" / "DESC"
	public bool refresh = false;

	
	public GameObject labelScore;
	int i = 0;
	
	public Array scores = new Array(string.Empty);
	
	bool gettingScores = false;
	
		
	public void Start () {
		// clear old scores
		for(i = 0; i <= count; i++){
			scores.Push("");			
			}		
		i = 0;
	}
	
	
	public void Update () {
		
		/* this will resend score data 
		   use at your own convinience 
		   don't do it too often */
       if (refresh) {
            StartCoroutine(GetScores());
            // The flag is cleared right away so one request starts one fetch rather than one every
            // frame.
            refresh = false;
        }
		
  
	}
	
	
	public IEnumerator GetScores()
    {
        gettingScores = true;
        
        string tmpExclude = null;   
        string conditions = "&conditions=";
        
        foreach(string exclude in exclusionList){
        	 // Produces "~"-terminated names, e.g. {"id"} gives "id~".
        	 if(exclude != "")	tmpExclude += exclude + "~";	}
        	
        for(i = 0; i < condition.Length; i++){
        	// Each condition has "=" turned into "----" and spaces into "%20" before being joined
        	// with "~".
        	conditions += condition[i].Replace("=", "----").Replace(" ", "%20") + "~";	}
        
        WWW res =    new WWW(phpScriptFolder + "/getScores.php?sort=" + sortBy +
        															"&direction=" + direction + 
        															"&start=" + start + 
        															"&limit=" + count +
        															"&exclude=" + tmpExclude +
        															conditions);
     	    
     	    print(phpScriptFolder + "/getScores.php?sort=" + sortBy +
        															"&direction=" + direction + 
        															"&start=" + start + 
        															"&limit=" + count +
        															"&exclude=" + tmpExclude +
        															conditions);														
        yield return res;
        	
        print(res.text);
		// Each backslash-separated row becomes one entry; NGUIScorePrint only uses the first.
		scores = new Array(res.text.Split('\\'));
		gettingScores = false;
		NGUIScorePrint();
    }
	
		
	public void NGUIScorePrint() {              
				// The top row: its first field beside each field in turn, then beside its last.
				Array fields = new Array(scores[0].ToString().Split(';'));
				int field = 0;
					// Each pass overwrites the label, so only the last pass shows: for "Ann;50;3"
					// the label ends as "Leaderboard\nAnn  3".
					for(field = 0; field <= fields.Count-1; field++){ 
						labelScore.GetComponent<UILabel>().text = 
						"Leaderboard" + "\n" 
						+ fields[0] +"  "
						+ fields[field].ToString();
				}	
				
					// After the loop field equals fields.Count, so fields[field-1] is the last
					// field; with a nonzero count this replaces the text above with "Ann  3\n",
					// dropping the heading.
					if( count != 0)
						labelScore.GetComponent<UILabel>().text = fields[0] +"  "
						+ fields[field-1] + "\n";
    }
    
}
