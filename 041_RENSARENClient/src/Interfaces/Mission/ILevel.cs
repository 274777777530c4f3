/*
 * Exposes a level's grid and tile effects; Load reports completion through a callback, and the
 * level is disposable.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;

namespace RENSAREN.Client.Interfaces.Mission
{
    public interface ILevel : IDisposable
    {
        IGameGrid GameGrid { get; }
        IEnumerable<TileEffectDefinition> TileEffects { get; }
        void Load(Action callback);
    }
}
