/*
 * Shows score and lives in NGUI labels and carries an unfinished game across sessions through
 * PlayerPrefs. Awake and Start restore lives, the extra-life threshold and the score. SaveDataQuit
 * writes them back along with the ball position and any new high scores. GameOverQuit hides the
 * play controls and zeroes the saved run once lives reach zero. ResumeGame puts the ball back at
 * its saved position, and extra lives are only awarded after ResumeOff clears the resume flag.
 */
using UnityEngine;
public class ScoreNGUI : MonoBehaviour {
	
	private bool showGameOver=false;
	private bool scoreYourShown = false;
	
	public float scorePoints;
	
	private float  scorePointsRecord;
	
	public float  lives=5;
	
	public AudioClip SoundUpLives;
	
	// the score to reach to get agratuity life 
	public float scoreUpLives=10000;
	
	// The score difficult with lives
	public float scoreUpLivesAdd=10000;
	
	public GameObject forscore;
	public GameObject forlives;
	public GameObject leaderBoard;
	public GameObject inputName;
	
	public GameObject Joy;
	public GameObject BallForHide;
	public GameObject BallLaunch;
	public GameObject myBall;
	public GameObject Pause;
	public GameObject CamChoice;
	public GameObject ScoreYour;
	public GameObject quitButtion;
	public GameObject BallLost;
	
	public GameObject adMobShow;
	public GameObject adMobHide;
	
	public GameObject gameOver;
	
	private float maxScore_01;
	private float maxScore_All;
	
	private float ball_pos_x;
	private float ball_pos_y;
	
	private float livesPrefs;
	
	private bool resume = true;
	
	
	public void Awake()
	{
		lives = PlayerPrefs.GetFloat("Lives");
		livesPrefs = lives;
		
		// A saved value of 0 means there is no game in progress, and a missing key also reads as
		// 0. In that case the saved threshold, which GameOverQuit zeroes, is skipped and the
		// inspector value is kept.
		if(livesPrefs !=0)
		{
			scoreUpLives = PlayerPrefs.GetFloat("ScoreUpLives");
		}
	}
	
	// Use this for initialization
	public void Start () {
		maxScore_01 = PlayerPrefs.GetFloat("MaxScore_01");
		
		scorePoints = PlayerPrefs.GetFloat("Score");
		
		maxScore_All = PlayerPrefs.GetFloat("MaxScore_All");
		
		// With no saved game, lives reads 0 in Awake, so a fresh game starts here with 5 lives.
		if(lives==0)lives =5;
	}
	
	public void Update () {
		forscore.GetComponent<UILabel>().text = "Score:"+scorePoints.ToString();
		forlives.GetComponent<UILabel>().text = "Lives:"+lives.ToString();
		
		// While resume is true no life is awarded, so a restored score at or above the threshold
		// triggers nothing until ResumeOff runs.
		if(!resume)
		{
			if(!(scorePoints < scoreUpLives)) {
				//play sound
				AudioSource.PlayClipAtPoint(SoundUpLives,transform.position);
				lives+=1;
				// With the defaults, reaching 10000 gives one life and the next one comes at
				// 20000.
				scoreUpLives +=scoreUpLivesAdd;
			}
		}
		if(lives==0)GameOverQuit();
	}
	
	public void SaveDataQuit()
	{
		// Score, lives, ball position and threshold are saved only with lives left; a finished game
		// keeps the zeros GameOverQuit wrote.
		if(lives !=0)
		{
			PlayerPrefs.SetFloat("Score",scorePoints);
			
			ball_pos_x = myBall.transform.position.x;
			ball_pos_y = myBall.transform.position.y;
			
			PlayerPrefs.SetFloat("Lives",lives);
			PlayerPrefs.SetFloat("Ball_pos_x",ball_pos_x);
			PlayerPrefs.SetFloat("Ball_pos_y",ball_pos_y);
			PlayerPrefs.SetFloat("ScoreUpLives",scoreUpLives);
		}
		
		if(maxScore_01 < scorePoints)
		{
			PlayerPrefs.SetFloat("MaxScore_01",scorePoints);
		}
		if(maxScore_All < scorePoints)
		{
			PlayerPrefs.SetFloat("MaxScore_All",scorePoints);
		}
	}
	
	public void GameOverQuit()
	{
		Joy.SetActiveRecursively(false);
		BallForHide.SetActiveRecursively(false);
		BallLaunch.SetActiveRecursively(false);
		Pause.SetActiveRecursively(false);
		CamChoice.SetActiveRecursively(false);
		quitButtion.SetActiveRecursively(true);
		BallLost.GetComponent<LostBall>().lostLives = (int)lives;
		
		PlayerPrefs.SetFloat("Lives",0);
		PlayerPrefs.SetFloat("ScoreUpLives",0);
		PlayerPrefs.SetFloat("Score",0);
	}
	public void ResumeGame()
	{
		BallLaunch.SetActiveRecursively(false);
		ball_pos_x = PlayerPrefs.GetFloat("Ball_pos_x");
		ball_pos_y = PlayerPrefs.GetFloat("Ball_pos_y");
		scorePoints = PlayerPrefs.GetFloat("Score");
		// Each axis goes through a local copy because transform.position returns a Vector3 struct.
		// The z value is left unchanged.
		Vector3 posX = myBall.transform.position;
		posX.x = ball_pos_x;
		myBall.transform.position = posX;
		Vector3 posY = myBall.transform.position;
		posY.y = ball_pos_y;
		myBall.transform.position = posY;
	}
	
	public void ResumeOff()
	{
		resume=false;
	}
	
	public void GoLeaderBoard()
	{
		if(lives==0)
		{
			Joy.SetActiveRecursively(false);
			BallForHide.SetActiveRecursively(false);
			BallLaunch.SetActiveRecursively(false);
			Pause.SetActiveRecursively(false);
			CamChoice.SetActiveRecursively(false);

			adMobShow.SetActiveRecursively(true);
			adMobHide.SetActiveRecursively(false);
		}
		// ScoreYour is turned on only on the first call for this instance. ScoreYourOne shows it
		// again without checking the flag.
		if(scoreYourShown==false)
		{
			ScoreYour.SetActiveRecursively(true);
			scoreYourShown=true;
		}
	}
	
	public void ScoreYourOne()
	{
		ScoreYour.SetActiveRecursively(true);
	}
}
