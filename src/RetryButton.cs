/*
 * Unpauses the tree, which outlives a scene reload, then reloads the current scene.
 */
using Godot;

public partial class RetryButton : Button
{
    public override void _Ready()
    {
        this.Pressed += () => {
            GetTree().Paused = false;
            GetTree().ReloadCurrentScene();
        };
    }
}
