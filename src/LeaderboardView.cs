/*
 * Fetches leaderboard rows from getScores.php and draws them as labels straight on the screen,
 * with no window and no screen-size layout. OnGUI starts GetScores while the first row is "" and
 * no fetch is running, and calls Leaderboard once rows are present. Start pads scores with count +
 * 1 empty strings before GUI drawing reads scores[0]. Setting refresh makes Update start a fetch.
 */
using UnityEngine;
using System.Collections;
using System;
using Array = UnityScript.Lang.Array;
[System.Serializable]
 public class LeaderboardView : MonoBehaviour
 {
     public bool scriptEnabled = false;
     public string phpScriptFolder = "http://example.com/leaderboard/";
     public int cellWidth = 100;
     public string sortBy = "var0";
     public int start = 0;
     /// <summary>
     /// Sent as the limit parameter and also used for the count + 1 empty rows that pad scores.
     /// </summary>
     public int count = 100;
     public string[] condition;
     public string[] exclusionList = {"id"};
     public string direction = "DESC";
     public bool refresh;
     public GameObject labelScore;

     private int i;

     public Array scores = new Array ("");

     private bool gettingScores;


     // Use this for initialization
     void Start ()
     {

         for (i =0;i <= count;i++)
         {
             scores.Push("");
         }
         i = 0;
     }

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
         string tmpExclude = null;
         foreach(string exclusion in exclusionList)
         {
             if(exclusion != "")
                 tmpExclude += exclusion + "~";
         }

         var conditions = "&conditions=";
         for (i =0;i < condition.Length;i++ )
         {

           // "=" is sent as "----" and spaces as "%20", with "~" after each condition.
           conditions += condition[i].Replace("=","----").Replace(" ","%20")+ "~";
         }
         WWW res = new WWW(phpScriptFolder+"/getScores.php?sort="+sortBy+"&direction="+direction+"&start="+start+"&limit="+count+"&exclude="+tmpExclude+conditions);
         print(phpScriptFolder+"/getScores.php?sort="+sortBy+"&direction="+direction+"&start="+start+"&limit="+count+"&exclude="+tmpExclude+conditions);
       yield return res;
       print (res.text);
         // An empty reply leaves one "" row, so OnGUI starts another fetch.
         scores = res.text.Split('\\');
         gettingScores = false;

     }

     void OnGUI ()
     {


        if (scriptEnabled)
        {
          if (scores[0].ToString() == "")
            {

         if(!gettingScores)
         {
           StartCoroutine(GetScores() );
           // This call already starts a fetch, so a pending refresh is cleared.
           refresh = false;
         }

            }
         else
             Leaderboard();
        }
          // Disabling clears the loaded rows, so the next enable fetches again.
          else if(scores[0].ToString() != "")
          {
                scores = new Array();
                for (i =0;i <= count;i++)
                {
                    scores.Push("");
                }
          }


     }

     public void Leaderboard ()
     {
        i = 0;
        while(i <= (scores.Count -1))
        {
            Array score = scores[i].ToString().Split(';');
              int j;
              for(j = 0;j<= (score.Count -1);j++)
              {
                  // With cellWidth 100, row 4 cell 2 is drawn at x = 5 + 2 * 100 = 205, y = 4 * 25
                  // + 25 = 125.
                  GUI.Label(new Rect(5 + (j * cellWidth),i * 25 + 25,cellWidth,45),score[j].ToString());
              }

            i++;
        }

    }

 }
