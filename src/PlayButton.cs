/*
 * Pressing swaps to the exported scene, deferred until the current frame finishes.
 */
using Godot;

public partial class PlayButton : Button
{
	[Export] PackedScene mainScene;

	public override void _Ready()
	{
		Pressed += StartGame;
	}

	public void StartGame()
	{
		GetTree().CallDeferred("change_scene_to_packed", mainScene);
	}
}
