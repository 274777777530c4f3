/*
 * Names the simulation and world map phases at which triggers can run.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger
{
	public enum TurnPhase
	{

		/// <summary>
		/// Members have no explicit values, so reordering or inserting one changes the stored
		/// number of every later member.
		/// </summary>
		SimulationStart,
		SimulationPrepareStartTurn,
		SimulationStartTurnOwnGroup,
		SimulationStartTurn,
		SimulationContinueTurn,
		SimulationEndTurn,
		SimulationEndRound,
		AfterSkill,
		OnDisconnect,
		OnTriggerStateChange,
		WorldMapTick,
		WorldMapPrepareBattle,
		WorldMapStartBattle,
		WorldMapProcessPostBattle,
	}
}
