/*
 * Read-mostly inputs for one calculation: random number generator, game world, entity system,
 * participating entities, workspace, id, target position and area, current iteration, usage,
 * stealth kill ability and recorded noise.
 */
using System;
using System.Collections.Generic;

using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;

using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public interface ICalculationParameters
    {
        IRandomNumberGenerator RandomNumberGenerator { get; }
        IGameworldInstance GameworldInstance { get; }
        EntitySystem EntitySystem { get; }
        Entity Source { get; }
        Entity ExecutingEntity { get; }
        SourceCalculationWorkspace SourceWorkspace { get; }
        Guid Id { get; }
        /// <summary>
        /// The target position and the original target position are exposed as separate values, so
        /// the two can differ.
        /// </summary>
        IntVector2D TargetPosition { get; }
        IntVector2D OriginalTargetPosition { get; }
        /// <summary>
        /// Nullable, so a calculation can carry no custom look-at point at all.
        /// </summary>
        Vector3D? CustomLookAtPosition { get; }
        int CurrentIteration { get; }
        ActivityUsage Usage { get; }
        /// <summary>
        /// This is the only settable member, so the target area can be reassigned after the
        /// parameters exist, while OriginalTargetAreaId stays read-only.
        /// </summary>
        int TargetAreaId { get; set; }
        int OriginalTargetAreaId { get; }
        Entity EnvironmentEntity { get; }

        bool CanStealthKill { get; }

        /// <summary>
        /// Noise entries grouped by NoiseType, each group holding a list of position and range
        /// pairs.
        /// </summary>
        Dictionary<NoiseType, List<NoiseInfo>> NoiseInformation { get; }
    }
}
