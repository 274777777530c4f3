/*
 * Declares the area-of-effect calls made for one entity. Both spawn paths, a fresh one and one fed
 * from a save game, return cell positions. The expiry check returns TileEffect entries, and the
 * alias ties that name to the GameLogic.Components type.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.AreaOfEffect
{
    using TileEffect = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.TileEffect;

    public interface IAreaOfEffectSystem : IEventSystemInterest
    {
        List<IntVector2D> SpawnAreaOfEffect(Entity entity);

        List<TileEffect> CheckExpiredAreaOfEffectTiles(Entity entity);

        List<IntVector2D> SpawnAreaOfEffectFromSaveGame(Entity entity);
    }
}
