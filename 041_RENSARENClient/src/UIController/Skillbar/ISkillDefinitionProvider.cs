/*
 * Supplies a SkillDefinition; both ISkillbarController.SetSkillInfo and
 * IWorldMapSkillCallbacks.SetSkillInfo accept it.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;

namespace RENSAREN.Client.UIController.Skillbar
{
	public interface ISkillDefinitionProvider
	{
		SkillDefinition Definition { get; }
	}
}
