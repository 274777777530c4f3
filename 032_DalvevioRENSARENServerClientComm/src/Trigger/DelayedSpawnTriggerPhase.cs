namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
	/// <summary>
	/// Phases of a delayed spawn, run in this order.
	/// </summary>
	public enum DelayedSpawnTriggerPhase
	{
		SpawnPlaceholders,
		WaitingForTargetRound,
		Spawn,
		Finished
	}
}
