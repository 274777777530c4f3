/*
 * Looks up skill definitions by integer id, either through the indexer or through TryGet, and
 * lists the hero skill templates.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
	public interface ISkillDefinitionData
	{
		SkillDefinition this[int id] { get; }
		bool TryGet(int id, out SkillDefinition skill);

		/// <summary>
		/// Returns an array, so callers get the templates in a fixed order.
		/// </summary>
		SkillDefinition[] GetHeroSkillTemplates();
	}	
}
