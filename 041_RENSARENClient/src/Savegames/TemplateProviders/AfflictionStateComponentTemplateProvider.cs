/*
 * Looks up affliction state components by id in static game data and uses an instance's
 * AfflictionId as its id. The static data's lookup result is passed through unchanged, and the
 * base class logs a false result.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;

namespace RENSAREN.Client.Savegames.TemplateProviders
{
	public class AfflictionStateComponentTemplateProvider : ATemplateProvider<AfflictionStateComponent>
	{
		private readonly IStaticData mStaticData;

		public AfflictionStateComponentTemplateProvider(IStaticData staticData)
		{
			mStaticData = staticData;
		}

		public override bool TryGet(int id, out AfflictionStateComponent value)
		{
			return mStaticData.GameData.Afflicitions.TryGet(id, out value);
		}

		public override int GetId(AfflictionStateComponent value)
		{
			return value.AfflictionId;
		}
	}
}
