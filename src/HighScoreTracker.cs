using Godot;

/// <summary>
/// Shows the best score, kept in a static field so that it outlives a Retry's reload
/// </summary>
public partial class HighScoreTracker : Label
{
	private static ulong highScore;

	public ulong HighScore
	{
		get => highScore;
		set
		{
			highScore = value;
			Text = "High Score: " + highScore;
		}
	}

	public override void _Ready()
	{
		HighScore = highScore;
	}
}
