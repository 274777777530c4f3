/*
 * Creates an IMapRepresentation from the given status-effect dispatcher factory.
 */
using Dalvevio.GameLogic.StatusEffects;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map
{
	public interface IMapRepresentationFactory
	{
		IMapRepresentation Create(IStatusEffectDispatcherFactory statusEffectDispatcherFactory);
	}
}
