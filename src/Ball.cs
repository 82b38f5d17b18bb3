using Godot;

/// <summary>
/// A falling piece; each merge scores the size of the new piece
/// </summary>
public partial class Ball : RigidBody2D
{
	[Export] private MergeComponent mergeComponent;
	[Export] public ScoreTracker ScoreTracker { get; set; }

	public override void _Ready()
	{
		// Read on each merge, since a merged piece gets its tracker after joining the tree.
		mergeComponent.Merged += size => ScoreTracker.Score += size;
	}
}
