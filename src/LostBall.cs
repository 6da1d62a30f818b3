using UnityEngine;

public class LostBall : MonoBehaviour {
	// The lives left when the game ended, handed on by ScoreNGUI.GameOverQuit.
	public int lostLives;
}
