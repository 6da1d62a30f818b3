/*
 * Loads leaderboard rows from a getScores.php request and draws them as a label grid in an
 * untitled IMGUI window. On every OnGUI the screen size picks the skin, cell width, window margins
 * and ScrollbarRect. scores is shared by all methods: while its first element is "", OnGUI starts
 * GetScores unless one is running, and once rows are loaded it draws the window through
 * Leaderboard. Start pads scores with count + 1 empty strings, and disabling the script refills it
 * with empty strings so enabling again triggers a new fetch. Setting refresh makes Update start a
 * fetch and clear the flag.
 */
using UnityEngine;
using System.Collections;
using System;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public class DisplayLeaderBoardGuiSkin3 : MonoBehaviour {

  public bool scriptEnabled = false;
  public Rect windowRect = new Rect(0, 0, 0, 95);
  public Rect ScrollbarRect = new Rect (455,0,95,705);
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
  public GameObject scrollBarLeaderBoard;
  public AudioClip Sound;
  public float vSbarValue;
  public float multiplier;

  private bool RezChange = true;
  /// <summary>
  /// Loop counters shared by Start, GetScores, OnGUI and Leaderboard; each loop resets them first,
  /// so they carry no value between calls.
  /// </summary>
  private int i;
  private int n = 1;
  private int initialCount;
  public Array scores = new Array ("");
  private bool gettingScores;

  public DisplayLeaderBoardGuiSkin3 ()
  {
    // Runs at construction, before the inspector values are applied, so initialCount holds the
    // field initializer of count, 10, not any value set in the inspector.
    initialCount = count;
  }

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
    // Every non-empty exclusion is followed by "~", so the default {"id"} is sent as exclude=id~.
    string tmpExclude = null;
    foreach(string exclusion in exclusionList)
    {
      if(exclusion != "")
        tmpExclude += exclusion + "~";
    }

    var conditions = "&conditions=";
    for (i =0;i < condition.Length;i++ )
    {

      // Each condition has "=" turned into "----" and spaces into "%20" before the "~" separator,
      // so "level = 3" becomes "level%20----%203~".
      conditions += condition[i].Replace("=","----").Replace(" ","%20")+ "~";
    }
    WWW res = new WWW(phpScriptFolder+"/getScores.php?sort="+sortBy+"&direction="+direction+"&start="+start+"&limit="+count+"&exclude="+tmpExclude+conditions);
    print(phpScriptFolder+"/getScores.php?sort="+sortBy+"&direction="+direction+"&start="+start+"&limit="+count+"&exclude="+tmpExclude+conditions);
    yield return res;

    print (res.text);
    // A backslash separates rows; an empty reply leaves a single "" row, which sends OnGUI back to
    // fetching.
    scores = res.text.Split('\\');

    gettingScores = false;

  }

  void OnGUI ()
  {
    // These checks are not exclusive; a later match wins, and the 854 layout takes only a 480 by 854
    // screen.
    if(Screen.width == 320 || Screen.height == 480)
    {
    GUI.skin = skin1;
    cellWidth = 135;
    windowRect = new Rect(35, 15, 20, 150);
    ScrollbarRect = new Rect(305, 0, 75, 425);

    }



    if(Screen.width == 480 || Screen.height == 800)
     {
       GUI.skin = skin2;
       cellWidth = 200;
       windowRect = new Rect(50, 25, 20, 250);
       ScrollbarRect = new Rect(455, 0, 200, 705);
     }

    if(Screen.width == 480 && Screen.height == 854)
    {
    GUI.skin = skin2;
    cellWidth = 200;
    windowRect = new Rect(60, 30, 20, 255);
    ScrollbarRect = new Rect(455, 0, 200, 705);

    }

    // A screen matching none of these blocks keeps the layout values set before.
    if(Screen.width == 600 || Screen.height == 1024)
    {
    GUI.skin = skin3;
    cellWidth = 280;
    windowRect = new Rect(80, 40, 20, 295);
    ScrollbarRect = new Rect(575, 0, 200, 785);

    }

    if(Screen.width == 800 || Screen.height == 1280 )
    {
    GUI.skin = skin3;
    cellWidth = 380;
    windowRect = new Rect(100, 50, 20, 395);
    ScrollbarRect = new Rect(770, 0, 200, 960);

    }

  	if (scriptEnabled) {
      if (scores[0].ToString() == "") {
        if(!gettingScores)StartCoroutine(GetScores() );
      }
      else
      {
      // With padding, window width is Screen.width - windowRect.width - windowRect.x; on 320 by
      // 480 with (35, 15, 20, 150) the window is (35, 15, 265, 315).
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
      // Runs only while loaded rows remain, so it resets once per disable and leaves scores[0] ""
      // for the next fetch.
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

                 // Each cell is drawn initialCount times at the same rectangle.
                 for(n = 1;n<= initialCount;n++)
                 {
                    // With cellWidth 200, row 3 cell 2 is drawn at x = 5 + 2 * 200 = 405, y = 3 *
                    // 25 + 25 = 100.
                    GUI.Label(new Rect(5 + (j * cellWidth),i * 25 + 25,cellWidth,45),score[j].ToString());
                 }
           }
         i++;
     }

 }
}
