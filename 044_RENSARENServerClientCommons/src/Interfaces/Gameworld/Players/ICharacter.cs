/*
 * A character with a template id, data, skin id and skin data. It produces spawn candidates by
 * index relative to a core's position, optionally under a scripted spawn restriction.
 */
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Players
{
	public interface ICharacter
	{
		int TemplateId { get; }
		ICharacterData Data { get; }
		ulong SkinId { get; }
		ISkinData SkinData { get; }
		CharacterSpawnCandidate GetSpawnCandidate(int index, IPositionComponent corePositionComponent);

		CharacterSpawnCandidate GetSpawnCandidate(int index,
		                                          IPositionComponent corePositionComponent,
		                                          ScriptedCharacterSpawnRestriction spawnRestriction);
	}
}
