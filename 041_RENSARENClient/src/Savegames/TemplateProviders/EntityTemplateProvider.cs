/*
 * Looks up entity templates by id through the static entity definitions and uses a template's Id
 * as its key. The base class handles type checks and error logging.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;

namespace RENSAREN.Client.Savegames.TemplateProviders
{
	public class EntityTemplateProvider : ATemplateProvider<EntityTemplate>
	{
		private readonly IStaticData mStaticData;

		public EntityTemplateProvider(IStaticData staticData)
		{
			mStaticData = staticData;
		}

		public override bool TryGet(int id, out EntityTemplate value)
		{
			return mStaticData.GameData.EntityDefinitions.TryGetTemplate(id, out value);
		}

		public override int GetId(EntityTemplate value)
		{
			return value.Id;
		}
	}
}
