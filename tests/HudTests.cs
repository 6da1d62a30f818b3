/*
 * Drives the HUD scripts Play, Score and ScoreNGUI through the host's Put and Step. It checks
 * their texts, drawn labels, active flags, timeScale, loaded level and the captured log. The
 * saving tests call PlayerLoop.Reset between two runs, and the PlayerPrefs file that Scene picked
 * survives it, so the second run reads what the first one wrote.
 */
using UnityEngine;
using Xunit;

public class HudTests : Scene {
	[Fact]
	public void PlayLoadsLevelOneWhenItsObjectIsClicked () {
		// SendMessage calls OnMouseDown on the script; Application.LoadLevel records the level and
		// sets ended, which stops any later step.
		Run("Play", "send=OnMouseDown");
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(PlayerLoop.ended);
	}

	[Fact]
	public void ScoreShowsScoreAndBallsAndGivesALifeEach10000Points () {
		Score score = (Score)Run("Score", "frames=1");
		Assert.Equal("Score : 0\nBall : 5", score.GetComponent<GUIText>().text);
		Steps(score, "scorePoints=10000", "frames=2");
		Assert.Equal(6, score.lives);
		// This matches because Put named the clip after its field, SoundUpLives, and the stub logs
		// "PlayClipAtPoint " plus that name.
		Assert.Contains("PlayClipAtPoint SoundUpLives", log.ToString());
		Steps(score, "scorePoints=20000", "frames=1");
		Assert.Equal("Score : 20000\nBall : 7", score.GetComponent<GUIText>().text);
	}

	[Fact]
	public void ScoreAtNoLivesShowsGameOverThenReloadsAfterTheSlowedWait () {
		Run("Score", "scorePoints=4200", "lives=0", "frames=295");
		Assert.Equal(new[] { "      GAME OVER", "Your Score is : 4200" }, Drawn("label"));
		// With the scale at 0.001, each frame adds only 1/60000 s of game time, as
		// PlayerLoop.Frame multiplies 1/60 by Time.timeScale.
		Assert.Equal(0.001f, Time.timeScale);
		Assert.False(PlayerLoop.ended);
		PlayerLoop.Run(10);
		Assert.Contains("LoadLevel 0", log.ToString());
	}

	[Fact]
	public void ScoreWithoutFontLogsTheErrorAndDrawsNothing () {
		Score score = (Score)Run("Score");
		score.font = null;
		Steps(score, "lives=0", "frames=1");
		Assert.Contains("No font found", log.ToString());
		Assert.Empty(PlayerLoop.screen);
		Assert.Equal("", score.GetComponent<GUIText>().text);
	}

	[Fact]
	public void ScoreNGUIShowsItsLabelsAndGivesBonusLivesOnlyAfterResumeOff () {
		ScoreNGUI hud = (ScoreNGUI)Run("ScoreNGUI", "frames=1", "scorePoints=10000", "frames=1");
		Assert.Equal("Score:10000", hud.forscore.GetComponent<UILabel>().text);
		Assert.Equal("Lives:5", hud.forlives.GetComponent<UILabel>().text);
		Steps(hud, "send=ResumeOff", "frames=2");
		Assert.Equal("Lives:6", hud.forlives.GetComponent<UILabel>().text);
	}

	[Fact]
	public void ScoreNGUISavedGameResumesInTheNextLaunch () {
		ScoreNGUI hud = (ScoreNGUI)Run("ScoreNGUI", "frames=1", "scorePoints=12345", "lives=3", "scoreUpLives=20000");
		hud.myBall.transform.position = new Vector3 { x = 3, y = 4, z = 5 };
		Steps(hud, "send=SaveDataQuit");
		PlayerLoop.Reset();
		// scorePoints=0 goes in before ResumeGame, so the asserted 12345 can only come from the
		// saved game.
		hud = (ScoreNGUI)Run("ScoreNGUI", "scorePoints=0", "send=ResumeGame");
		Assert.Equal(3, hud.lives);
		Assert.Equal(20000, hud.scoreUpLives);
		Assert.Equal(12345, hud.scorePoints);
		// The expected vector has z 0 while the ball sat at z 5, so only x and y come back.
		Assert.Equal(new Vector3 { x = 3, y = 4 }, hud.myBall.transform.position);
	}

	[Fact]
	public void ScoreNGUIGameOverHidesControlsHandsOnLivesAndZeroesTheSavedGame () {
		ScoreNGUI hud = (ScoreNGUI)Run("ScoreNGUI", "frames=1", "scorePoints=500", "lives=2", "scoreUpLives=30000", "send=SaveDataQuit");
		hud.BallLost.GetComponent<LostBall>().lostLives = 2;
		// It is turned off first, so its being active afterward shows that the game-over path
		// switched it on.
		hud.quitButtion.active = false;
		Steps(hud, "lives=0", "frames=1", "send=SaveDataQuit");
		Assert.False(hud.Joy.active || hud.BallForHide.active || hud.BallLaunch.active || hud.Pause.active || hud.CamChoice.active);
		Assert.True(hud.quitButtion.active);
		Assert.Equal(0, hud.BallLost.GetComponent<LostBall>().lostLives);
		PlayerLoop.Reset();
		hud = (ScoreNGUI)Run("ScoreNGUI", "frames=1");
		Assert.Equal(5, hud.lives);
		Assert.Equal(0, hud.scorePoints);
		Assert.Equal(10000, hud.scoreUpLives);
	}

	[Fact]
	public void ScoreNGUIGoLeaderBoardShowsAdsAtNoLivesAndScoreYourOnce () {
		// No frame runs, so Start and Update never happen and only Awake has run before the
		// messages arrive.
		ScoreNGUI hud = (ScoreNGUI)Run("ScoreNGUI", "lives=0");
		hud.adMobShow.active = false;
		hud.ScoreYour.active = false;
		Steps(hud, "send=GoLeaderBoard");
		Assert.True(hud.adMobShow.active);
		Assert.False(hud.adMobHide.active);
		Assert.True(hud.ScoreYour.active);
		hud.ScoreYour.active = false;
		Steps(hud, "send=GoLeaderBoard");
		Assert.False(hud.ScoreYour.active);
		Steps(hud, "send=ScoreYourOne");
		Assert.True(hud.ScoreYour.active);
	}
}
