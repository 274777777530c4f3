/*
 * Describes a battle component with an icon, level, localisation id, agent type and a flag for
 * deactivation after battle.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components
{
	public interface IBattleComponent : IInstantiableComponent
	{
		string Icon { get; }
		/// <summary>
		/// LevelName, LocaId and DeactivateAfterBattle have setters; Icon and AgentType are
		/// read-only.
		/// </summary>
		string LevelName { get; set; }
		string LocaId { get; set; }
		bool DeactivateAfterBattle { get; set; }
		int AgentType { get; }
	}
}
