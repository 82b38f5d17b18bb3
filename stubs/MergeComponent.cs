// Stands for what Godot's source generator writes for MergeComponent.
public partial class MergeComponent
{
	public static class MethodName { public const string SpawnMergedBall = "SpawnMergedBall"; }
	public static class SignalName { public const string Merged = "Merged"; }

	public event MergedEventHandler Merged;
}
