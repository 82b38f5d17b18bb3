using Godot;

/// <summary>
/// Area along the top of the play field: a piece that enters it ends the game
/// </summary>
public partial class GameOverComponent : Area2D
{
	[Export] private Menu gameOverMenu;

	public static bool IsGameOver;

	public override void _Ready()
	{
		// Static, so a Retry's reload must clear it.
		IsGameOver = false;
		BodyEntered += OnBodyEntered;
	}

	public void OnBodyEntered(Node2D body)
	{
		if (body is Ball)
		{
			IsGameOver = true;
			GetTree().Paused = true;
			gameOverMenu.Open();
		}
	}
}
