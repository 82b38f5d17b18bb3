/*
 * Pauses the scene tree while this menu is visible and unpauses it when hidden, toggling between
 * the two from the menu_open input.
 */
using Godot;

public partial class PausedMenu : Menu
{
    public override void Open()
    {
        GetTree().Paused = true;
        Visible = true;
    }

    public override void Close()
    {
        Visible = false;
        GetTree().Paused = false;
    }

    /// <summary>
    /// Toggle the visibility of the pause menu
    /// </summary>
    public void ToggleMenu()
    {
        if (Visible)
        {
            Close();
        }
        else
        {
            Open();
        }
    }

    public override void _PhysicsProcess(double delta)
    {
        // Toggling is skipped once GameOverComponent reports game over.
        if (Input.IsActionJustReleased("menu_open") && !GameOverComponent.IsGameOver)
        {
            ToggleMenu();
        }
    }
}
