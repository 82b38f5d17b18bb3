/*
 * Options panel that takes the place of a container menu and applies window, VSync and frame-rate
 * settings, leaving the FPS spin box editable only while VSync is disabled.
 */
using Godot;

public partial class OptionsMenu : Menu
{
	[Export] Control menuContainer;
	[Export] SpinBox fpsCap;

	public override void _Ready()
	{
	}

	public override void Open()
	{
		// Hides the container before showing this panel so only one is visible; Close restores it
		// afterwards.
		menuContainer.Visible = false;
		base.Open();
	}
	public override void Close()
	{
		base.Close();
		menuContainer.Visible = true;
	}

	public void SetVSync(int id)
	{
		// Any id other than 1 or 2 falls back to disabled VSync with an editable cap.
		switch (id)
		{
			case 0:
				DisplayServer.WindowSetVsyncMode(DisplayServer.VSyncMode.Disabled);
				fpsCap.Editable = true;
				break;
			case 1:
				DisplayServer.WindowSetVsyncMode(DisplayServer.VSyncMode.Enabled);
				fpsCap.Editable = false;
				break;
			case 2:
				DisplayServer.WindowSetVsyncMode(DisplayServer.VSyncMode.Adaptive);
				fpsCap.Editable = false;
				break;
			default:
				DisplayServer.WindowSetVsyncMode(DisplayServer.VSyncMode.Disabled);
				fpsCap.Editable = true;
				break;
		}
	}

	public void SetWindowMode(int id)
	{
		switch (id)
		{
			case 0:
				DisplayServer.WindowSetMode(DisplayServer.WindowMode.Fullscreen);
				break;
			case 1:
				DisplayServer.WindowSetMode(DisplayServer.WindowMode.Windowed);
				break;
			default:
				DisplayServer.WindowSetMode(DisplayServer.WindowMode.Windowed);
				break;
		}
	}

	public void SetFPSCap(bool toggle)
	{
		// Turning the cap off sets MaxFps to 0, which Godot treats as uncapped, and locks the spin
		// box.
		if (toggle)
		{
			Engine.MaxFps = (int)fpsCap.Value;
			fpsCap.Editable = DisplayServer.WindowGetVsyncMode() == DisplayServer.VSyncMode.Disabled;
		}
		else
		{
			Engine.MaxFps = 0;
			fpsCap.Editable = false;
		}
	}

	public void SetMaxFPS(float fps)
	{
		Engine.MaxFps = (int)fps;
	}
}
