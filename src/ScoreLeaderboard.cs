/*
 * Loads leaderboard rows from a getScores.php script and lists them in a titled GUI window. The
 * scores field is both the data and a state flag: an empty first entry means the data is missing.
 * That makes OnGUI start GetScores unless gettingScores shows a request already running. Update
 * sends a new request whenever refresh is set, and turning scriptEnabled off resets scores to
 * count+1 empty rows.
 */
using UnityEngine;
using System.Collections;
public class ScoreLeaderboard : MonoBehaviour {
		public bool scriptEnabled = false;
		public Rect windowRect = new Rect(20,20,20,20);
		public bool useSizeAsPadding = true;
		public string phpScriptFolder = "http://example.com/leaderboard/";

		
		public int cellWidth = 100;

		public string sortBy = "var0";
		public int start=0;
		public int count=10;
		public string[] condition;
		public string[] exclusionList = new string[] {"id"};
		public string direction = "DESC";
		

		public bool refresh=false;
		public int guiID = 1;
	private int i;
	public UnityScript.Lang.Array scores = new UnityScript.Lang.Array(string.Empty);
	
	private bool gettingScores=false;
	public void  Start (){
		for(i=0;i<=count;i++){
			scores.Push("");
		}
		i=0;
	}
	
	
	
	public void  Update (){
		if(refresh){
				 StartCoroutine(GetScores());
				refresh=false;
		}
	}
	
	public IEnumerator  GetScores (){
		gettingScores=true;
		string tmpExclude ="";
		
		foreach(string t in exclusionList){
			if(t!=""){
				// Empty names are skipped, so the default list sends exclude=id~.
				tmpExclude += t+"~";
			}
		}

		string conditions = "&conditions=";
		for(i=0;i<condition.Length;i++){
			conditions += condition[i].Replace("=","----").Replace(" ","%20")+"~";
		}

		WWW res = new WWW (phpScriptFolder+"/getScores.php?sort="+sortBy+"&direction="+direction+"&start="+start+"&limit="+count+"&exclude="+tmpExclude+conditions);
		print(phpScriptFolder+"/getScores.php?sort="+sortBy+"&direction="+direction+"&start="+start+"&limit="+count+"&exclude="+tmpExclude+conditions);
		yield return res;
		
		print(res.text);

		scores=new UnityScript.Lang.Array(res.text.Split('\\'));
		gettingScores=false;
	}
	
	public void  OnGUI (){
	      if (scriptEnabled) {
				if(object.Equals(scores[0], "")){
					if(!gettingScores){
						StartCoroutine(GetScores());
					}
				}else{
					if(useSizeAsPadding){
						// Window size is the screen less the position and margins: a 1024 by 768
						// screen with the default Rect(20,20,20,20) gives a window 984 by 728.
						GUI.Window (guiID, new Rect (windowRect.x,windowRect.y,Screen.width-windowRect.width - windowRect.x,Screen.height-windowRect.height - windowRect.y),Leaderboard,"Leaderboard");
					}else{						
				     	GUI.Window (guiID, windowRect,Leaderboard,"Leaderboard");
					}
				}
		      }else{
				if(!object.Equals(scores[0], "")){
					scores = new UnityScript.Lang.Array();
					for(i=0;i<=count;i++){
						scores.Push("");
					}	
				}
			}
	}
	
	
	
	public void  Leaderboard ( int  windowID  ){
		i=0;
		while(i<=scores.Count-1){
			string[] values = scores[i].ToString().Split(';');
			int j=0;
			for(j=0;j<=values.Length-1;j++){
				// Cells sit cellWidth apart starting 5 px in, and rows sit 25 px apart starting 25
				// px down.
				GUI.Label(new Rect(5+j*cellWidth,i*25+25, cellWidth, 45), values[j]);
			}
			i++;
		}
	}
}
