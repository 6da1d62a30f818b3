/*
 * Fetches leaderboard rows from getScores.php and, inside an untitled IMGUI window, draws a column
 * of running numbers, one per 25-pixel step, instead of the row contents. An empty reply shows the
 * InetFailed object and sets refresh, so Update starts another fetch; a non-empty reply hides it
 * and clears refresh. On each OnGUI the screen size picks skin, cell width and window margins.
 * scores drives the rest: a first element of "" triggers a fetch, a loaded one draws the window,
 * and disabling the script refills it with empty strings.
 */
using UnityEngine;
using System.Collections;
using System;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public class DisplayLeaderBoardGuiSkin4 : MonoBehaviour {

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
  public GameObject scrollBarLeaderBoard;
  public GameObject InetFailed;
  /// <summary>
  /// number and ynumber start again at each window pass, so each pass numbers count cells.
  /// </summary>
  public int number;
  public int ynumber;
  public string numberString = "";
  public float vSbarValue;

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
    // null when every exclusion is empty, which concatenates as nothing, leaving exclude= blank.
    string tmpExclude = null;
    foreach(string exclusion in exclusionList)
    {
      if(exclusion != "")
        tmpExclude += exclusion + "~";
    }

    var conditions = "&conditions=";
    for (i =0;i < condition.Length;i++ )
    {

      // Encodes "=" as "----" and spaces as "%20", each condition ending in "~".
      conditions += condition[i].Replace("=","----").Replace(" ","%20")+ "~";
    }
    WWW res = new WWW(phpScriptFolder+"/getScores.php?sort="+sortBy+"&direction="+direction+"&start="+start+"&limit="+count+"&exclude="+tmpExclude+conditions);
    print(phpScriptFolder+"/getScores.php?sort="+sortBy+"&direction="+direction+"&start="+start+"&limit="+count+"&exclude="+tmpExclude+conditions);
    yield return res;

    print (res.text);
    // Rows are split on a backslash; an empty reply yields one "" row.
    scores = res.text.Split('\\');

      // refresh = true makes the next Update call GetScores again, so requests repeat until a
      // non-empty reply arrives.
      if(res.text == "")
      {
      InetFailed.SetActiveRecursively(true);
      refresh = true;
      }
      else
      {
      InetFailed.SetActiveRecursively(false);
      refresh = false;
      }

    gettingScores = false;

  }

  void OnGUI ()
  {
    // Blocks are checked in order and each match overwrites the previous values, so the final
    // matching block sets the layout.
    if(Screen.width == 320 || Screen.height == 480)
    {
    GUI.skin = skin1;
    cellWidth = 190;
    windowRect = new Rect(5, 30, 20, 150);
    }



    if(Screen.width == 480 || Screen.height == 800)
      {
        GUI.skin = skin2;
        cellWidth = 290;
        windowRect = new Rect(10, 50, 20, 245);
      }

    // A 480 by 854 screen also matches the 800 block; being later, this one wins.
    if(Screen.width == 480 && Screen.height == 854)
    {
    GUI.skin = skin2;
    cellWidth = 290;
    windowRect = new Rect(10, 55, 20, 245);
    }

    if(Screen.width == 600 || Screen.height == 1024)
    {
    GUI.skin = skin3;
    cellWidth = 380;
    windowRect = new Rect(15, 65, 20, 295);
    }

    if(Screen.width == 800 || Screen.height == 1280 )
    {
    GUI.skin = skin3;
    cellWidth = 500;
    windowRect = new Rect(25, 75, 20, 395);
    }

  	if (scriptEnabled) {
      if (scores[0].ToString() == "") {
        if(!gettingScores)StartCoroutine(GetScores() );
      }
      else
      {
      // The rect's width and height serve as right and bottom margins: on 480 by 800 with (10, 50,
      // 20, 245) the window is 450 wide and 505 tall.
      if(useSizeAsPadding)
       GUI.Window (guiID, new Rect(windowRect.x,
                                 windowRect.y,
                                 Screen.width - windowRect.width - windowRect.x,
                                 Screen.height - windowRect.height - windowRect.y), Leaderboard, "");
      else
       GUI.Window (guiID, windowRect, Leaderboard, "");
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
     number = 0;
     ynumber = 0;
     while(i <= (scores.Count -1))
     {
         // Each row is still split into cells, since the cells, not the rows, advance the
         // numbering.
         Array score = scores[i].ToString().Split(';');

           int j;
           for(j = 0;j<= (score.Count -1);j++)
           {

             // Stops once count numbers have been drawn; each label sits one 25-pixel row lower.
             if(number < count)
             {
               // Numbering counts cells: with 3 cells per row and count 10, rows 0 to 2 give 1 to
               // 9 and the first cell of row 3 gives 10 at y 250.
               number = number + 1;
               ynumber = ynumber + 25;
               numberString = number.ToString();
               GUI.Label(new Rect(5,ynumber,100,45), numberString+ "\n");
             }
           }
         i++;
     }

 }
}
