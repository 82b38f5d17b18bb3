// Stands for the Godot engine's main loop and the .tscn scene files.
using Godot;

public static class Host
{
	static Node With(Node node, params Node[] children)
	{
		foreach (var child in children)
			node.AddChild(child);
		return node;
	}

	public static PackedScene Piece(uint size) => new(() =>
	{
		var area = new Area2D();
		var merge = With(new MergeComponent(), area);
		merge.Set("size", size);
		merge.Set("mergeUpgrade", Piece(size + 1));
		merge.Set("mergeArea", area);
		var ball = With(new Ball(), merge);
		ball.Set("mergeComponent", merge);
		return ball;
	});

	public static readonly PackedScene MainMenu = new(() =>
	{
		var play = new PlayButton();
		play.Set("mainScene", Game);
		var buttons = With(new Control(), play, new QuitButton());
		var fpsCap = new SpinBox { Value = 60 };
		var options = With(new OptionsMenu { Visible = false }, fpsCap);
		options.Set("menuContainer", buttons);
		options.Set("fpsCap", fpsCap);
		return With(new Control(), buttons, options);
	});

	public static readonly PackedScene Game = new(() =>
	{
		var highScore = new HighScoreTracker();
		var score = new ScoreTracker { Text = "Score: 0" };
		score.Set("highScoreTracker", highScore);
		var gameOverMenu = With(new Menu { Visible = false }, new RetryButton());
		var top = new GameOverComponent();
		top.Set("gameOverMenu", gameOverMenu);
		return With(new Node2D(), score, highScore, With(new PausedMenu { Visible = false }, new RetryButton(), new QuitButton()), gameOverMenu, top);
	});

	static IEnumerable<Node> All(Node node, bool shown = false) =>
		shown && node is Control { Visible: false } ? [] : node.GetChildren().SelectMany(child => All(child, shown)).Prepend(node);

	// One command and one frame: true once the game quits.
	public static bool Step(SceneTree tree, string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var nodes = All(tree.Root).ToList();
		var areas = nodes.Where(node => node is Area2D and not GameOverComponent).ToArray();
		try
		{
			switch (words[0])
			{
				case "press":
					All(tree.Root, true).FirstOrDefault(node => node is Button && node.GetType().Name == words[1])?.EmitSignal("Pressed");
					break;
				case "release":
					Input.ActionRelease(words[1]);
					break;
				case "drop" when nodes.Find(node => node is ScoreTracker) is ScoreTracker scoreTracker:
					var ball = Piece(uint.Parse(words[1])).Instantiate<Ball>();
					ball.ScoreTracker = scoreTracker;
					ball.GlobalPosition = new(float.Parse(words[2]), float.Parse(words[3]));
					tree.CurrentScene.AddChild(ball);
					break;
				// Contact between two pieces is imitated by emitting AreaEntered on both areas,
				// since no physics detects the overlap as Godot's would.
				case "touch" when !tree.Paused && words[1] != words[2]:
					Node first = areas[int.Parse(words[1])], second = areas[int.Parse(words[2])];
					first.EmitSignal("AreaEntered", second);
					second.EmitSignal("AreaEntered", first);
					break;
				case "top" when !tree.Paused:
					nodes.Find(node => node is GameOverComponent)?.EmitSignal("BodyEntered", areas[int.Parse(words[1])].GetParent().GetParent());
					break;
				case "OptionsMenu" when nodes.Find(node => node is OptionsMenu) is { } options
					&& typeof(OptionsMenu).GetMethod(words[1]) is { } method && method.DeclaringType == typeof(OptionsMenu):
					method.Invoke(options, method.GetParameters().Select(value => Convert.ChangeType(words[2], value.ParameterType)).ToArray());
					break;
			}
		}
		catch (Exception e) when (e is FormatException or OverflowException or IndexOutOfRangeException) {}
		// Advances exactly one physics frame per command line with a fixed 1/60 s delta, unlike
		// Godot's main loop, which keeps running frames on its own clock.
		return tree._PhysicsProcess(1.0 / 60);
	}

	public static string Screen(SceneTree tree) => string.Join(" | ", All(tree.Root, true).Select(node => node switch
	{
		Label label => label.Text,
		Button => node.GetType().Name,
		MergeComponent piece => $"piece {piece.Size} at {piece.GlobalPosition}",
		SpinBox box => $"frame cap {box.Value}{(box.Editable ? "" : " locked")}",
		_ => null
	}).OfType<string>().Append($"{(tree.Paused ? "paused, " : "")}vsync {DisplayServer.WindowGetVsyncMode()}, window {DisplayServer.Mode}, max fps {Engine.MaxFps}"));

	public static void Main()
	{
		var tree = new SceneTree();
		tree.ChangeSceneToPacked(MainMenu);
		for (var quit = false; !quit && Console.ReadLine() is { } line;)
		{
			quit = Step(tree, line);
			Console.WriteLine(Screen(tree));
		}
	}
}
