/*
 * Implements IAreaOfEffectSystem as a no-op: spawning, expiry checks and save-game spawning ignore
 * the entity and return shared empty lists, so no area tiles are ever created and no tile effects
 * ever expire.
 */
using System.Collections.Generic;

using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.AreaOfEffect;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;


namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NullImplementations
{
    using TileEffect = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.TileEffect;

    public class NullAreaOfEffectSystem : IAreaOfEffectSystem
    {
        /// <summary>
        /// Both static lists are shared by every instance and every call, so callers must treat the
        /// returned lists as read-only to keep later results empty.
        /// </summary>
        private static readonly List<IntVector2D> sEmptyArea = new List<IntVector2D>();
        private static readonly List<TileEffect> sEmptyEffects = new List<TileEffect>();

        public List<IntVector2D> SpawnAreaOfEffect(Entity entity)
        {
            return sEmptyArea;
        }

        public List<TileEffect> CheckExpiredAreaOfEffectTiles(Entity entity)
        {
            return sEmptyEffects;
        }

        public List<IntVector2D> SpawnAreaOfEffectFromSaveGame(Entity entity)
        {
            return sEmptyArea;
        }
    }
}
