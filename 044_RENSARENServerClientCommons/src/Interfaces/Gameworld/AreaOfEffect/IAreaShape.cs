/*
 * Describes an area shape that can be serialized to JSON. Given a source cell, an anchor cell and
 * the runtime grid, it returns the affected cells grouped under integer keys, and
 * IAreaOfEffectSimulator takes it as input.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.AreaOfEffect
{
	public interface IAreaShape: IJsonSerializableObject
	{
		IDictionary<int, ICollection<IntVector2D>> GetAffectedPositionsAround(IntVector2D sourceGridPosition, 
		                                                                      IntVector2D anchorGridPosition,
		                                                                      IRuntimeGrid runtimeGrid);
	}
}
