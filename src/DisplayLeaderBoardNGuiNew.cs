/*
 * Fetches leaderboard rows from a server script and writes them into an NGUI label. Setting
 * refresh makes Update start the GetScores coroutine, which builds a query URL from the public
 * settings and waits for the response. It then splits the response into rows and hands off to
 * NGUIScorePrint, which renders them through Leaderboard and then refills scores with empty
 * strings. The counter i is shared by every loop in the class.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

using System.Collections.Generic;


public class DisplayLeaderBoardNGuiNew : MonoBehaviour {
	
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
        	 // Each non-empty name gets a trailing "~", so {"id"} yields "id~"; if none qualify,
        	 // the null string concatenates as empty.
        	 if(exclude != "")	tmpExclude += exclude + "~";	}
        	
        for(i = 0; i < condition.Length; i++){
        	// Example: "level = 3" becomes "level%20----%203~".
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
		// Rows in the response are separated by backslashes.
		scores = new Array(res.text.Split('\\'));
		gettingScores = false;
		NGUIScorePrint();
    }
	
		
	public void NGUIScorePrint() {              
            		
         if (scriptEnabled) {
         
         	// An empty first entry means no scores are held, so a fetch starts unless one is
         	// already in progress.
         	if("".Equals(scores[0])) {
         		if(!gettingScores)
		        StartCoroutine(GetScores());
		          }
            else{
            	Leaderboard();
            		}
            		
            // clear new scores if not empty
			if(!"".Equals(scores[0])){
				// After rendering, scores is reset to count+1 empty strings so the next call takes
				// the fetch branch.
				scores = new Array();
				for(i = 0; i <= count; i++){
					scores.Push("");			
					}		
					}
			}
            
    }
		
    public void Leaderboard(){	
    	i = 0;
    	// Cleared first because the loop below only appends.
    	labelScore.GetComponent<UILabel>().text = "";
    	while(i <= scores.Count -1){ 
				// Each field is added in turn, two spaces apart, and each row ends its line.
				Array fields = new Array(scores[i].ToString().Split(';'));
				int field = 0;
					for(field = 0; field <= fields.Count-1; field++){ 
						labelScore.GetComponent<UILabel>().text += fields[field].ToString() + (field < fields.Count-1 ? "  " : "\n");
				}	
			  		i++;
			  		}
    }
    
}
