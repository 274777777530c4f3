/*
 * Declares lookups of shell skill data, character data and core data from static data by id.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
	using VisualGameworld;

	public interface IStaticGameDataHelper
	{
		ISkillData GetAetherShellSkillDataFromStaticData(ulong shellId);

		ICharacterData GetCharacterDataFromStaticData(ulong characterId);

		ICoreData GetCoreDataFromStaticData(ulong shipId);
	}
}
