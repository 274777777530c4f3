/*
 * Checks whether the mission has ended, using a command context.
 */
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd
{
	public interface IMissionEndEvaluator
	{
		void Evaluate(ICommandContext context);
	}
}
