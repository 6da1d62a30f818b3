/*
 * Fetches leaderboard rows from a getScores.php request and draws them as a grid of labels inside
 * an IMGUI window titled "Leaderboard". The scores array is the state every method shares: while
 * its first element is "", OnGUI starts GetScores unless a fetch is already running, and once rows
 * are loaded it draws the window through Leaderboard. Start pads scores with count + 1 empty
 * strings, GetScores replaces it with the split response, and disabling the script refills it with
 * empty strings so the next enable fetches again. Setting refresh makes Update start a fetch and
 * clear the flag.
 */
using UnityEngine;
using System.Collections;
using System;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public class DisplayLeaderBoardGuiSkin2 : MonoBehaviour {

  public bool scriptEnabled = false;
  public Rect windowRect = new Rect(0, 0, 0, 95);
  public bool useSizeAsPadding = true;
  public string phpScriptFolder = "http://example.com/leaderboard/";
  public int cellWidth = 300;
  public string sortBy = "var0";
  public int start = 0;
  public int count = 10;
  public string[] condition;
  public string[] exclusionList = {"id"};
  public string direction = "DESC";
  public bool refresh;
  public int guiID = 1;
  public GUISkin skin1;
  public GUISkin skin2;
  public GUISkin skin3;
  public GameObject scoreListAll;
  public AudioClip Sound;

  private bool RezChange = true;
  private int i;
  public Array scores = new Array ("");
  private bool gettingScores;

  // Use this for initialization
  void Start () {

    for (i =0;i <= count;i++)
    {
      scores.Push("");
    }

    i = 0;
  }

  // Update is called once per frame
  void Update ()
  {
    if (refresh)
    {
      StartCoroutine(GetScores());
      refresh = false;
    }
  }

  IEnumerator GetScores()
  {
    gettingScores = true;
    // Stays null when every exclusion is empty; null concatenates as an empty string, so the URL
    // then carries exclude= with no value.
    string tmpExclude = null;
    foreach(string exclusion in exclusionList)
    {
      if(exclusion != "")
        tmpExclude += exclusion + "~";
    }

    var conditions = "&conditions=";
    for (i =0;i < condition.Length;i++ )
    {

      // "=" becomes "----" and spaces become "%20", so the condition "level = 3" is sent as
      // "level%20----%203~".
      conditions += condition[i].Replace("=","----").Replace(" ","%20")+ "~";
    }
    WWW res = new WWW(phpScriptFolder+"/getScores.php?sort="+sortBy+"&direction="+direction+"&start="+start+"&limit="+count+"&exclude="+tmpExclude+conditions);
    print(phpScriptFolder+"/getScores.php?sort="+sortBy+"&direction="+direction+"&start="+start+"&limit="+count+"&exclude="+tmpExclude+conditions);
    yield return res;

    print (res.text);
    // Rows are separated by a backslash and cells by ';' (split in Leaderboard); an empty reply
    // gives one empty row, so scores[0] is "" again and OnGUI fetches again.
    scores = res.text.Split('\\');
    gettingScores = false;

  }

  void OnGUI ()
  {
    // The size checks are not exclusive and each overwrites the last, so the final matching block
    // sets the layout; a screen matching none keeps the values set before.
    if(Screen.width == 320 || Screen.height == 480)
    {
     GUI.skin = skin1;
     cellWidth = 200;
     windowRect = new Rect(0, 0, 0, 55);

    }



    if(Screen.width == 480 || Screen.height == 800)
      {
        GUI.skin = skin2;
        cellWidth = 300;
        windowRect = new Rect(0, 0, 0, 95);

      }

    if(Screen.width == 600 || Screen.height == 1024)
    {
     GUI.skin = skin2;
     cellWidth = 380;
     windowRect = new Rect(0, 0, 0, 105);

    }

    if(Screen.width == 800 || Screen.height == 1280 )
    {
     GUI.skin = skin3;
     cellWidth = 500;
     windowRect = new Rect(0, 0, 0, 150);

    }



  	if (scriptEnabled) {
  	  if (scores[0].ToString() == "") {
  	    if(!gettingScores)StartCoroutine(GetScores() );
  	  }
      else
      {
      // windowRect.width and height act as right and bottom margins here: on 480 by 800 with (0,
      // 0, 0, 95) the window is 480 wide and 705 tall.
      if(useSizeAsPadding)
       GUI.Window (guiID, new Rect(windowRect.x,
                                 windowRect.y,
                                 Screen.width - windowRect.width - windowRect.x,
                                 Screen.height - windowRect.height - windowRect.y), Leaderboard, "Leaderboard");
      else
       GUI.Window (guiID, windowRect, Leaderboard, "Leaderboard");
      }
    }else if(scores[0].ToString() != "")
    {
      scores = new Array();
      for (i =0;i <= count;i++)
      {
        scores.Push("");
      }
    }
  }

  public void Leaderboard (int windowID)
  {
     i = 0;
     while(i <= (scores.Count -1))
     {
         Array score = scores[i].ToString().Split(';');
           int j;
           for(j = 0;j<= (score.Count -1);j++)
           {
               // Cell j of row i sits at x = 5 + j * cellWidth, y = i * 25 + 25; with cellWidth
               // 300, row 2 cell 1 lands at (305, 75).
               GUI.Label(new Rect(5 + (j * cellWidth),i * 25 + 25,cellWidth,45),score[j].ToString());
           }

         i++;
     }
 }

}
