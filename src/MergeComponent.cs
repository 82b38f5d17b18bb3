using Godot;

/// <summary>
/// Component that allows objects to merge with other objects
/// </summary>
public partial class MergeComponent : Node2D
{
	[Signal]
	public delegate void MergedEventHandler(uint size);

	[Export] private uint size;

	public uint Size { get { return size; } }

	[Export] private PackedScene mergeUpgrade;
	[Export] private Area2D mergeArea;

	private bool hasRequestedMerge = false;

	public override void _Ready()
	{
		mergeArea.AreaEntered += OnAreaEnter;
	}

	public override void _PhysicsProcess(double delta)
	{}

	public void OnAreaEnter(Area2D area)
	{
		// Only a sibling MergeComponent of equal size can merge; areas from other node types yield
		// null and are ignored.
		var mergeComponent = area.GetParent() as MergeComponent;
		if (mergeComponent != null && mergeComponent.Size == size)
		{
			if (!hasRequestedMerge)
			{
				// Claiming the other component first means two overlapping pieces cannot both
				// start a merge, so only one upgraded piece is spawned.
				if (mergeComponent.RequestMerge())
				{
					hasRequestedMerge = true;
					Merge(mergeComponent);
				}
			}
		}
	}

	/// <summary>
	/// Merge the two merge components together at their locations, then remove them
	/// </summary>
	/// <param name="mergeComponent">The component to merge with</param>
	public void Merge(MergeComponent mergeComponent)
	{
		// Spawn at the midpoint; pieces at (0,0) and (10,4) produce one at (5,2).
		CallDeferred(MethodName.SpawnMergedBall, (GlobalPosition + mergeComponent.GlobalPosition) / 2);
		// The signal carries the size of the resulting piece, one above the merged pair.
		EmitSignal(SignalName.Merged, Size + 1);
		mergeComponent.GetParent().QueueFree();
		GetParent().QueueFree();
	}

	public void SpawnMergedBall(Vector2 position)
	{
		// We need to spawn the ball then set its position. Therefore, this call must be deferred.
		var spawned = mergeUpgrade.Instantiate<Ball>();
		// Added to the ball's parent so the new piece survives this ball being freed.
		GetParent().GetParent().AddChild(spawned);
		spawned.GlobalPosition = position; // Can only set this after spawn
		// Passing the tracker on lets later merges of the new piece keep scoring.
		spawned.ScoreTracker = GetParent<Ball>().ScoreTracker;
	}
	/// <summary>
	/// Claims exclusive permission to merge this object
	/// </summary>
	/// <returns>True if this request results in exclusive merge permissions</returns>
	public bool RequestMerge()
	{
		if (!hasRequestedMerge)
		{
			hasRequestedMerge = true;
			return true;
		}
		return false;
	}
}
