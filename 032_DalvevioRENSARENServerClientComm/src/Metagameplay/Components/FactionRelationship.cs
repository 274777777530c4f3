/*
 * Relations between factions, with explicit numbers Ally 0, Enemy 1 and Neutral 2.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components
{
	public enum FactionRelationship
	{
		Ally = 0,
		Enemy = 1,
		Neutral = 2
	}
}
