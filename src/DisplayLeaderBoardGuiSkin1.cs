/*
 * Fetches leaderboard rows from a getScores.php script, shows them in a skinned window, and offers
 * Quit Game and Play Game buttons. OnGUI never starts a request itself. While scores[0] is empty
 * it only draws the buttons, and rows arrive when refresh is set so that Update runs GetScores.
 * Once rows exist, Leaderboard draws them and repeats the buttons inside the window.
 */
using UnityEngine;
using System.Collections;
public class DisplayLeaderBoardGuiSkin1 : MonoBehaviour { 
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
		
		public GUISkin skin;
		public GameObject scoreListAll;
		public AudioClip Sound;
		public float vSbarValue;
		public float scrollPos = 0.5f;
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
		GUI.skin = skin;
	      if (scriptEnabled) {
				if(object.Equals(scores[0], "")){
					if(!gettingScores){
						// Nothing on this path calls GetScores, so the empty state lasts until
						// refresh is set.
						Button();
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
				GUI.Label(new Rect(5+j*cellWidth,i*25+25, cellWidth, 45), values[j]);
			}
			// Button runs once per row inside the window callback, so its rectangles are placed in
			// window coordinates rather than screen coordinates.
			Button();
			i++;
		}
	}
	
	public void  Button (){
		GUI.skin = skin;
	    // Both buttons are placed from the right edge less the window margins: with an 800 px
	    // screen and the default windowRect, Quit Game sits at x 600 and Play Game at x 445, both
	    // at y 440.
	    if (GUI.Button(new Rect(Screen.width - windowRect.width - windowRect.x - 160,440,150,30), "Quit Game")) {
	       AudioSource.PlayClipAtPoint(Sound, transform.position);
	       // The two-second wait in ApplicationQuit lets the clip started above play before
	       // Application.Quit runs.
	       StartCoroutine(ApplicationQuit());
	    }
	    if(GUI.Button(new Rect(Screen.width - windowRect.width - windowRect.x - 315,440,150,30), "Play Game")){
	    	scoreListAll.SetActiveRecursively(false);
	    	// Reloading the loaded level restarts the current scene.
	    	Application.LoadLevel(Application.loadedLevel);
	    }
	}
	
	public IEnumerator  ApplicationQuit (){
	    yield return new WaitForSeconds(2);
	    Application.Quit();
	}
}
