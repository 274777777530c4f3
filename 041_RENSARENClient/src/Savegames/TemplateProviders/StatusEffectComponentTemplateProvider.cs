/*
 * Looks up status effect components by id in static game data and keys each component by its Id.
 * The base class adds type checks and logs failed lookups.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;

namespace RENSAREN.Client.Savegames.TemplateProviders
{
	public class StatusEffectComponentTemplateProvider : ATemplateProvider<StatusEffectComponent>
	{
		private readonly IStaticData mStaticData;

		public StatusEffectComponentTemplateProvider(IStaticData staticData)
		{
			mStaticData = staticData;
		}

		public override bool TryGet(int id, out StatusEffectComponent value)
		{
			return mStaticData.GameData.StatusEffects.TryGet(id, out value);
		}

		public override int GetId(StatusEffectComponent value)
		{
			return value.Id;
		}
	}
}
