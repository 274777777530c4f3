namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing
{
	/// <summary>
	/// The simulation of a battle, which can tell when the battle is over and end it.
	/// </summary>
	public interface IBattleSimulation : ISimulation
	{
		void CheckAndExecuteBattleEnd();
	}
}
