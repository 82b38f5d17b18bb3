/*
 * Drives the game through Host.Step commands and checks the one-line text from Host.Screen. Each
 * test starts from a new SceneTree on the main menu. The high score and the game-over flag are
 * static, so they outlive a test, and the constructor must reset the high score.
 */
using Godot;
using Xunit;

// One class: the tests share static state.
public class Tests
{
	readonly SceneTree tree = new();

	public Tests()
	{
		// A throwaway tracker reaches the private static high score through its setter, so a score
		// left by another test does not show here.
		new HighScoreTracker().HighScore = 0;
		tree.ChangeSceneToPacked(Host.MainMenu);
	}

	string Run(params string[] commands)
	{
		foreach (var command in commands)
			Host.Step(tree, command);
		return Host.Screen(tree);
	}

	[Fact]
	public void QuitEndsAndPlayStarts()
	{
		Assert.True(Host.Step(tree, "press QuitButton"));
		Assert.StartsWith("Score: 0 |", Run("press PlayButton"));
	}

	[Fact]
	public void OptionsHideTheMainButtonsAndReachTheEngine()
	{
		Assert.StartsWith("frame cap 60 locked | vsync Adaptive, window Fullscreen, max fps 60",
			Run("OptionsMenu Open", "OptionsMenu SetFPSCap true", "OptionsMenu SetVSync 2", "OptionsMenu SetWindowMode 0"));
		Assert.Contains("locked | vsync Enabled", Run("OptionsMenu SetVSync 1"));
		Assert.Contains("locked", Run("OptionsMenu SetFPSCap true"));
		Assert.Contains("60 | vsync Disabled, window Windowed, max fps 30", Run("OptionsMenu SetVSync 7", "OptionsMenu SetWindowMode 5", "OptionsMenu SetMaxFPS 30"));
		Assert.EndsWith("fps 0", Run("OptionsMenu SetFPSCap false"));
		Assert.StartsWith("PlayButton | QuitButton |", Run("OptionsMenu Close"));
	}

	[Fact]
	public void EqualPiecesMergeOnceAtTheirMidpointAndScore()
	{
		Run("press PlayButton", "drop 1 0 0", "drop 1 10 4", "drop 2 20 0", "touch 0 2");
		// Only the two size-1 pieces merge, at the midpoint of (0,0) and (10,4), which is (5,2),
		// and score 2. The earlier touch between sizes 1 and 2 added nothing.
		Assert.StartsWith("Score: 2 | High Score: 2 | piece 2 at <20, 0> | piece 2 at <5, 2> | vsync", Run("touch 0 1"));
		Assert.StartsWith("Score: 5 | High Score: 5 | piece 3 at <12.5, 1> | vsync", Run("touch 1 0"));
	}

	[Fact]
	public void MenuOpenPausesUntilAPieceAtTheTopEndsTheGameAndRetryStartsAfresh()
	{
		Assert.Contains("QuitButton | paused", Run("press PlayButton", "release menu_open"));
		Assert.Contains("2 | piece 2 at <0, 0> | vsync", Run("release menu_open", "drop 1 0 0", "drop 1 0 0", "touch 0 1"));
		Assert.Contains("2 | RetryButton | piece 2 at <0, 0> | paused", Run("top 0", "release menu_open"));
		Assert.StartsWith("Score: 0 | High Score: 2 | vsync", Run("press RetryButton"));
		Assert.False(GameOverComponent.IsGameOver);
	}
}
