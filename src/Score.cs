/*
 * Keeps the score and lives shown in this object's GUIText. Each time the score reaches a
 * threshold it plays a sound, adds a life and raises the threshold by 10000. When lives hit zero,
 * Update sets the game-over flag and starts ReloadLevel. OnGUI then draws a centred game-over box,
 * and the coroutine reloads the current level.
 */
using UnityEngine;
using System.Collections;

public class Score : MonoBehaviour {
	
	public float  scorePoints;
	public float  lives=5;
	
	public AudioClip SoundUpLives;
	
	public Font font;
	private bool showGameOver = false;
	private bool OnApplicationPause=false;
	
	private float scoreUpLives=10000;
	
	
	public void Update(){
		// Written as !(a < b) so that reaching the threshold exactly counts: a score of 10000
		// gives one life and moves the next threshold to 20000.
		if(!(scorePoints < scoreUpLives)) {
			//play sound
			AudioSource.PlayClipAtPoint(SoundUpLives,transform.position);
			lives+=1;
			scoreUpLives +=10000;
		}
		if(lives==0){
			showGameOver = true;
			StartCoroutine(ReloadLevel());
		}
	}
	
//GUI
	public void OnGUI() {
		if (!font) {
			Debug.LogError ("No font found, assign one in the inspector.");
			return;
		}
		GetComponent<GUIText>().text = "Score : "+ scorePoints+"\n"+"Ball : " + lives;
		if (showGameOver) {
			GUI.skin.font = font;
			GUILayout.BeginArea (new Rect (Screen.width / 2 - 200, Screen.height / 2 - 10, 400, 100), GUI.skin.box);
			GUILayout.Label ("      GAME OVER");
			GUILayout.Label ("Your Score is : "+scorePoints);
			GUILayout.EndArea ();
		}
	}
	
	public IEnumerator ReloadLevel() {
		if(lives ==0)
		{
			Time.timeScale = 0.001f;
			yield return new WaitForSeconds(0.005f);
			Time.timeScale = 1.1f;
		}
		if(showGameOver==true) Application.LoadLevel(Application.loadedLevel);
	}
	
}
