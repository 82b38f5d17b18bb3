/*
 * Button that quits the application through the scene tree when pressed.
 */
using Godot;

public partial class QuitButton : Button
{
	public override void _Ready()
	{
		Pressed += QuitGame;
	}

	public void QuitGame()
	{
		GetTree().Quit();
	}
}
