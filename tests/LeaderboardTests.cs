/*
 * Runs the leaderboard scripts against LeaderboardServer, which answers getScores.php from
 * scores.txt on loopback, and checks the window, labels and buttons each frame leaves in
 * PlayerLoop.screen. Board points phpScriptFolder at the server Scene started once for every test.
 * The failure test instead starts its own server on a free port, and only after the first frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The scores table: 1;alice;12000 2;bob;9500 3;carol;15000 4;dave;700 5;erin;9500; the scripts sort var0 DESC
// and leave out id.
public class LeaderboardTests : Scene {
	MonoBehaviour Board (string script, params string[] steps) {
		return Run(script, new[] { "phpScriptFolder=" + folder }.Concat(steps).ToArray());
	}

	[Theory]
	[InlineData("DisplayLeaderBoard")]
	[InlineData("ScoreLeaderboard")]
	public void WindowShowsThePageAndRefreshOrReenableFetchesAgain (string script) {
		// Sorted by var0 descending, the rows run carol 15000, alice 12000, bob 9500, erin 9500,
		// dave 700, so start 1 and count 2 give alice and bob.
		MonoBehaviour board = Board(script, "scriptEnabled=true", "start=1", "count=2", "frames=2");
		Assert.Equal(new[] { "Leaderboard" }, Drawn("window"));
		Assert.Equal(new[] { "alice", "12000", "bob", "9500" }, Drawn("label"));
		Steps(board, "count=1", "refresh=true", "frames=2");
		Assert.Equal(new[] { "alice", "12000" }, Drawn("label"));
		// While disabled, nothing is drawn; the start of 0 set meanwhile shows up as carol once
		// the script is enabled again.
		Steps(board, "scriptEnabled=false", "start=0", "frames=1");
		Assert.Empty(PlayerLoop.screen);
		Steps(board, "scriptEnabled=true", "frames=2");
		Assert.Equal(new[] { "carol", "15000" }, Drawn("label"));
	}

	[Fact]
	public void ViewDrawsLabelsWithoutWindowNarrowedByConditionAndExclusion () {
		// Only bob and erin have var0 9500, and leaving out id and var0 leaves the name column; a
		// stable sort keeps bob ahead of erin, as in the file.
		Board("LeaderboardView", "scriptEnabled=true", "condition=var0=9500", "exclusionList=id,var0", "frames=3");
		Assert.Empty(Drawn("window"));
		Assert.Equal(new[] { "bob", "erin" }, Drawn("label"));
	}

	[Fact]
	public void GuiSkinRanksRowsAndMovesThemUpByTheScrollValue () {
		Board("DisplayLeaderBoardGuiSkin", "scriptEnabled=true", "count=2", "screen=320x480", "vSbarValue=0.01", "frames=4");
		Assert.Equal(new[] { "" }, Drawn("window"));
		Assert.Equal(new[] { "carol", "15000", "alice", "12000", "", "1", "2" }, Drawn("label"));
		Assert.All(PlayerLoop.screen.Where(drawn => drawn.text == "carol" || drawn.text == "1"), drawn => Assert.Equal(3, drawn.rect.y));
	}

	[Theory]
	[InlineData("DisplayLeaderBoardGuiSkin")]
	[InlineData("DisplayLeaderBoardGuiSkin4")]
	public void EmptyReplyShowsInetFailedAndRetriesUntilRowsCome (string script) {
		// Nothing listens on this port yet, so each request fails and the stub WWW gives empty
		// text, the case the script marks with InetFailed.
		int port = FreePort();
		Run(script, "phpScriptFolder=http://127.0.0.1:" + port + "/", "scriptEnabled=true");
		Part("InetFailed").active = false;
		PlayerLoop.Run(3);
		Assert.True(Part("InetFailed").active);
		Assert.Empty(Drawn("window"));
		// Serve starts the server on the port the script already asks, so later frames get rows.
		Serve(port);
		PlayerLoop.Run(3);
		Assert.False(Part("InetFailed").active);
		Assert.Single(Drawn("window"));
	}

	[Fact]
	public void GuiSkin1LoadsOnRefreshAndPlayGameReloadsTheLevel () {
		MonoBehaviour board = Board("DisplayLeaderBoardGuiSkin1", "scriptEnabled=true", "count=1", "frames=2");
		Assert.Equal(new[] { "Quit Game", "Play Game" }, Drawn("button"));
		Assert.Empty(Drawn("window"));
		Steps(board, "refresh=true", "frames=2");
		Assert.Equal(new[] { "carol", "15000" }, Drawn("label"));
		Steps(board, "click=Play Game");
		Assert.False(Part("scoreListAll").active);
		Assert.Contains("LoadLevel 0", log.ToString());
		Assert.True(PlayerLoop.ended);
	}

	[Fact]
	public void GuiSkin1QuitGamePlaysTheSoundAndQuitsTwoSecondsLater () {
		// The click frame and 115 more make 116 frames, about 1.93 s at 1/60 s each, just under
		// two seconds; ten more reach 126 frames, 2.1 s.
		Board("DisplayLeaderBoardGuiSkin1", "scriptEnabled=true", "click=Quit Game", "frames=115");
		Assert.Contains("PlayClipAtPoint Sound", log.ToString());
		Assert.DoesNotContain("Quit\n", log.ToString());
		PlayerLoop.Run(10);
		Assert.Contains("Quit\n", log.ToString());
		Assert.True(PlayerLoop.ended);
	}

	[Theory]
	[InlineData("DisplayLeaderBoardGuiSkin", "800x1280", "skin3", 350, 25, 75, 755, 810)]
	[InlineData("DisplayLeaderBoardGuiSkin2", "320x480", "skin1", 200, 0, 0, 320, 425)]
	[InlineData("DisplayLeaderBoardGuiSkin3", "480x854", "skin2", 200, 60, 30, 400, 569)]
	[InlineData("DisplayLeaderBoardGuiSkin4", "600x1024", "skin3", 380, 15, 65, 565, 664)]
	public void ScreenSizePicksSkinCellWidthAndWindow (string script, string screen, string skin, int cellWidth, float x, float y, float width, float height) {
		MonoBehaviour board = Board(script, "scriptEnabled=true", "count=1", "screen=" + screen, "frames=2");
		Assert.Equal(skin, GUI.skin.name);
		Assert.Equal(new Rect(x, y, width, height), Window());
		// cellWidth is read by reflection because the board is held as a MonoBehaviour, whose type
		// has no such field.
		Assert.Equal(cellWidth, board.GetType().GetField("cellWidth").GetValue(board));
	}

	[Fact]
	public void GuiSkin4NumbersTheRows () {
		Board("DisplayLeaderBoardGuiSkin4", "scriptEnabled=true", "count=3", "frames=3");
		Assert.Equal(new[] { "1\n", "2\n", "3\n" }, Drawn("label"));
		Assert.Equal(new float[] { 25, 50, 75 }, PlayerLoop.screen.Where(drawn => drawn.what == "label").Select(drawn => drawn.rect.y));
	}

	[Fact]
	public void NGuiNewWritesTheReplyIntoTheLabelOnItsButtonMessage () {
		MonoBehaviour board = Board("DisplayLeaderBoardNGuiNew", "scriptEnabled=true", "count=2", "frames=1");
		Assert.DoesNotContain("getScores", log.ToString());
		Steps(board, "send=NGUIScorePrint", "frames=1");
		// Count 2 gives carol and alice, each written as name, two spaces and score, and ending in
		// a newline.
		Assert.Equal("carol  15000\nalice  12000\n", Part("labelScore").GetComponent<UILabel>().text);
	}

	[Fact]
	public void NGuiNew1WritesTheTopRowOnRefresh () {
		Board("DisplayLeaderBoardNGuiNew1", "condition=name=bob", "refresh=true", "frames=2");
		Assert.Equal("bob  9500\n", Part("labelScore").GetComponent<UILabel>().text);
	}
}
