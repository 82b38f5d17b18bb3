/*
 * Shows or hides a menu control by toggling Visible; subclasses may override both.
 */
using Godot;

public partial class Menu : Control
{
	public virtual void Open()
	{
		Visible = true;
	}

	public virtual void Close()
	{
		Visible = false;
	}
}
