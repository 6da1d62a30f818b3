/*
 * Fetches leaderboard rows from a getScores.php script and draws them as a skinned, scrollable
 * table with rank numbers in a left column. On each GUI event OnGUI first picks a skin, column
 * width, column offset and window rectangle from the screen size. It then either starts GetScores
 * while scores[0] is empty and no request runs, or opens an untitled window drawn by Leaderboard.
 * GetScores shows InetFailed on an empty reply and sets refresh so that Update retries.
 * Leaderboard shifts every label up by vSbarValue times multiplier.
 */
using UnityEngine;
using System.Collections;
public class DisplayLeaderBoardGuiSkin : MonoBehaviour {
		public bool scriptEnabled = false;
		public Rect windowRect = new Rect(0,0,0,95);
		public bool useSizeAsPadding = true;
		public string phpScriptFolder = "http://example.com/leaderboard/";
		
		public int cellWidth = 300;

		public string sortBy = "var0";
		public int start=0;
		public int count=10;
		public string[] condition;
		public string[] exclusionList = new string[] {"id"};
		public string direction = "DESC";
		

		public bool refresh=false;
		
		public int guiID = 1;
		
		public GUISkin skin1;
		public GUISkin skin2;
		public GUISkin skin3;
		public GameObject scrollBarLeaderBoard;
		public GameObject InetFailed;
		public float vSbarValue;
		public int multiplier = 2200;
	private int i;
	private int shift = 65;
	public UnityScript.Lang.Array scores = new UnityScript.Lang.Array(string.Empty);
	
	private bool gettingScores=false;
	public UnityScript.Lang.Array stringNumber = new UnityScript.Lang.Array(string.Empty);
	public int minNumber = 1;
	public int maxNumber = 999;
	public string colorName = "aLDimeTest01";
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
			conditions += condition[i].Replace("=","----").Replace(" ","%20")+"~";
		}

		WWW res = new WWW (phpScriptFolder+"/getScores.php?sort="+sortBy+"&direction="+direction+"&start="+start+"&limit="+count+"&exclude="+tmpExclude+conditions);
		print(phpScriptFolder+"/getScores.php?sort="+sortBy+"&direction="+direction+"&start="+start+"&limit="+count+"&exclude="+tmpExclude+conditions);
		yield return res;
		
		print(res.text);

		scores=new UnityScript.Lang.Array(res.text.Split('\\'));
		// An empty reply still replaces scores with one empty row, and setting refresh makes
		// Update send another request on the next frame while InetFailed stays shown.
		if(res.text==""){
			InetFailed.SetActiveRecursively(true);
			refresh=true;
		}else{
			InetFailed.SetActiveRecursively(false);
			refresh=false;
		}
		gettingScores=false;
	}

	
	public void  OnGUI (){
		// Later blocks overwrite earlier ones; the 854 block takes only a 480 by 854 screen, so a 480
		// by 800 screen keeps the 800 settings.
		if(Screen.width==320 || Screen.height==480){
			GUI.skin = skin1;
			cellWidth = 140;
			shift = 35;
			windowRect = new Rect(5,30,20,150);
		}
		if(Screen.width==480 || Screen.height==800){
			GUI.skin = skin2;
			cellWidth = 230;
			shift = 65;
			windowRect = new Rect(10,50,20,190);
		}
		if(Screen.width==480 && Screen.height==854){
			GUI.skin = skin2;
			cellWidth = 230;
			shift = 65;
			windowRect = new Rect(10,55,20,245);
		}
		if(Screen.width==600 || Screen.height==1024){
			GUI.skin = skin3;
			cellWidth = 290;
			shift = 85;
			windowRect = new Rect(15,65,20,295);
		}
		if(Screen.width==800 || Screen.height==1280){
			GUI.skin = skin3;
			cellWidth = 350;
			shift = 100;
			windowRect = new Rect(25,75,20,395);
		}
	      // On a screen matching none of the sizes above, GUI.skin is left unchanged and
	      // cellWidth, shift and windowRect keep their current values. On a match they are
	      // rewritten on every GUI event, which overrides Inspector edits.
	      if (scriptEnabled) {
				if(object.Equals(scores[0], "")){
					if(!gettingScores){
						StartCoroutine(GetScores());
					}
				}else{
					if(useSizeAsPadding){
						// With useSizeAsPadding, windowRect.width and height act as right and
						// bottom margins, so on an 800 by 1280 screen the preset
						// Rect(25,75,20,395) gives a window 755 wide and 810 high.
						GUI.Window (guiID, new Rect (windowRect.x,windowRect.y,Screen.width-windowRect.width - windowRect.x,Screen.height-windowRect.height - windowRect.y),Leaderboard,"");
					}else{						
				     	GUI.Window (guiID, windowRect,Leaderboard,"");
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
				// shift leaves a gutter for the rank column, and the y offset scrolls the table:
				// vSbarValue 0.1 with multiplier 2200 moves every row up 220 px.
				GUI.Label(new Rect(shift+j*cellWidth,i*25+25-vSbarValue*multiplier, cellWidth, 45), values[j]);
			}
			i++;
		}
		// Adds the rank numbers that the rows need, up to maxNumber-1, all in the first pass.
		while(minNumber<maxNumber && minNumber<=scores.Count){
			stringNumber.Add(minNumber.ToString());
			minNumber++;
		}
		int row=0;
		foreach(string number in stringNumber){
			// Rank rows start at y = 0 with the empty first entry, so rank k sits on score row k.
			GUI.Label(new Rect(0,row*25-vSbarValue*multiplier, cellWidth, 45), number);
			row++;
		}
	}
}
