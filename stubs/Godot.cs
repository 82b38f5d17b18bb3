// Stands for the Godot 4 engine's C# API, with no rendering, physics or window.
global using Vector2 = System.Numerics.Vector2;
using System.Reflection;

namespace Godot;

public class ExportAttribute : Attribute {}
public class SignalAttribute : Attribute {}

public class GodotObject
{
	internal static readonly Queue<Action> Deferred = new();

	static FieldInfo Field(string name, Type type) =>
		type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic) ?? Field(name, type.BaseType);

	public void Set(string field, object value) => Field(field, GetType()).SetValue(this, value);

	// Engine methods come in snake_case.
	public void CallDeferred(string method, params object[] args) => Deferred.Enqueue(() =>
		GetType().GetMethod(method.Replace("_", ""), BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase).Invoke(this, args));

	public void EmitSignal(string signal, params object[] args) => (Field(signal, GetType()).GetValue(this) as Delegate)?.DynamicInvoke(args);
}

public class Node : GodotObject
{
	internal SceneTree tree;
	internal Node parent;
	internal readonly List<Node> children = new();

	public Node GetParent() => parent;
	public T GetParent<T>() where T : Node => (T)parent;
	public List<Node> GetChildren() => children.ToList();
	public SceneTree GetTree() => tree ?? parent?.GetTree();

	public void AddChild(Node child)
	{
		child.parent = this;
		children.Add(child);
		if (GetTree() != null)
			child.Each(node => node._Ready());
	}

	internal void Each(Action<Node> action)
	{
		GetChildren().ForEach(child => child.Each(action));
		action(this);
	}

	public void QueueFree() => Deferred.Enqueue(() => parent?.children.Remove(this));
	public virtual void _Ready() {}
	public virtual void _PhysicsProcess(double delta) {}
}

public class Control : Node { public bool Visible { get; set; } = true; }
public class Label : Control { public string Text { get; set; } }
public class Button : Control { public event Action Pressed; }
public class SpinBox : Control { public bool Editable { get; set; } = true; public double Value { get; set; } }

public class Node2D : Node
{
	Vector2 position;
	Vector2 Origin => GetParent() is Node2D parent ? parent.GlobalPosition : Vector2.Zero;
	/// <summary>
	/// Adds only the parent's global offset, unlike Godot, which also applies the parent's rotation
	/// and scale.
	/// </summary>
	public Vector2 GlobalPosition { get => Origin + position; set => position = value - Origin; }
}

public class RigidBody2D : Node2D {}

/// <summary>
/// No physics runs here, so AreaEntered and BodyEntered fire only when EmitSignal is called, unlike
/// Godot, which raises them on overlaps.
/// </summary>
public class Area2D : Node2D
{
	public event Action<Area2D> AreaEntered;
	public event Action<Node2D> BodyEntered;
}

// Stands for a .tscn file.
public class PackedScene(Func<Node> build)
{
	public T Instantiate<T>() where T : Node => (T)build();
}

public class SceneTree : GodotObject
{
	PackedScene current;
	bool quit;

	public Node Root { get; }
	public Node CurrentScene { get; private set; }
	public bool Paused { get; set; }

	public SceneTree() => Root = new Node { tree = this };
	public void Quit() => quit = true;
	public void ReloadCurrentScene() => ChangeSceneToPacked(current);

	public void ChangeSceneToPacked(PackedScene scene)
	{
		Root.children.Remove(CurrentScene);
		current = scene;
		CurrentScene = scene.Instantiate<Node>();
		Root.AddChild(CurrentScene);
	}

	// One physics frame: true once Quit was called.
	public bool _PhysicsProcess(double delta)
	{
		// Every node gets _PhysicsProcess even while Paused is true, unlike Godot, where a paused
		// tree skips nodes left at the default pausable process mode.
		Root.Each(node => node._PhysicsProcess(delta));
		Input.Released.Clear();
		while (Deferred.TryDequeue(out var call))
			call();
		return quit;
	}
}

public static class Engine { public static int MaxFps { get; set; } }

public static class DisplayServer
{
	public enum VSyncMode { Disabled, Enabled, Adaptive }
	public enum WindowMode { Windowed, Fullscreen }

	static VSyncMode vsyncMode;
	public static WindowMode Mode { get; private set; }

	public static VSyncMode WindowGetVsyncMode() => vsyncMode;
	public static void WindowSetVsyncMode(VSyncMode mode) => vsyncMode = mode;
	public static void WindowSetMode(WindowMode mode) => Mode = mode;
}

public static class Input
{
	internal static readonly HashSet<string> Released = new();
	public static void ActionRelease(string action) => Released.Add(action);
	public static bool IsActionJustReleased(string action) => Released.Contains(action);
}
