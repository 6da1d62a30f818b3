/*
 * Fetches leaderboard rows from a getScores.php script and draws them in a GUI window. While
 * scores[0] is empty and no request is running, OnGUI starts the GetScores coroutine; otherwise it
 * opens a window whose Leaderboard callback lays out the rows. Setting refresh makes Update send a
 * new request, and clearing scriptEnabled blanks scores so the next enable fetches again.
 */
using UnityEngine;
using System.Collections;
public class DisplayLeaderBoard : MonoBehaviour {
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
				tmpExclude += t+"~";
			}
		}

		string conditions = "&conditions=";
		for(i=0;i<condition.Length;i++){
			// Each condition has '=' turned into ---- and spaces into %20, then gets a ~
			// separator, so "level = 3" becomes level%20----%203~.
			conditions += condition[i].Replace("=","----").Replace(" ","%20")+"~";
		}

		WWW res = new WWW (phpScriptFolder+"/getScores.php?sort="+sortBy+"&direction="+direction+"&start="+start+"&limit="+count+"&exclude="+tmpExclude+conditions);
		print(phpScriptFolder+"/getScores.php?sort="+sortBy+"&direction="+direction+"&start="+start+"&limit="+count+"&exclude="+tmpExclude+conditions);
		yield return res;
		
		print(res.text);

		// Rows are split on backslash, so an empty reply yields a single empty row and OnGUI
		// requests again on its next call.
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
				// Columns come from splitting a row on ';' and sit cellWidth apart, and rows sit
				// 25 px apart: with cellWidth 100, row 2 column 1 lands at x 105, y 75.
				GUI.Label(new Rect(5+j*cellWidth,i*25+25, cellWidth, 45), values[j]);
			}
			i++;
		}
	}
}
