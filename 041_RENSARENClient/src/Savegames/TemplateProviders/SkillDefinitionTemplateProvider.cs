/*
 * Looks up skill definitions by id in the static game data and maps each definition back to its
 * Id. Type checks and error logging are left to the base class.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;

namespace RENSAREN.Client.Savegames.TemplateProviders
{
	public class SkillDefinitionTemplateProvider : ATemplateProvider<SkillDefinition>
	{
		private readonly IStaticData mStaticData;

		public SkillDefinitionTemplateProvider(IStaticData staticData)
		{
			mStaticData = staticData;
		}

		public override bool TryGet(int id, out SkillDefinition value)
		{
			return mStaticData.GameData.Skills.TryGet(id, out value);
		}

		public override int GetId(SkillDefinition value)
		{
			return value.Id;
		}
	}
}
