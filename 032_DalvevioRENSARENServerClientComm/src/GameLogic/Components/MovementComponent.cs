/*
 * Carries how an entity moves, as locomotion parameters and obstacle thresholds, plus runtime
 * flags for the current move; every member is marked IgnoreInSavegame.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class MovementComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        public ILocomotionParameters LocomotionParameters { get; set; }

        [IgnoreInSavegame]
        public IObstacleThresholds ObstacleThresholds = new ObstacleThresholds ();

        /// <summary>
        /// IsMoving, StopMovement and VisibilityState are also skipped by FullSerializer and are
        /// not copied by Instantiate, so a copy starts with false, false and null.
        /// </summary>
        [IgnoreInSavegame]
        [FullSerializer.fsIgnore]
        public bool IsMoving;

        [IgnoreInSavegame]
        [FullSerializer.fsIgnore]
        public bool StopMovement;

        [IgnoreInSavegame]
        [FullSerializer.fsIgnore]
        public MovementVisibilityState? VisibilityState;

        [UsedImplicitly]
        public MovementComponent ()
        {
        }

        /// <summary>
        /// The copy shares LocomotionParameters but gets its own thresholds from
        /// ObstacleThresholds.Instantiate; the cast requires that result to be an
        /// ObstacleThresholds, otherwise InvalidCastException is thrown.
        /// </summary>
        public object Instantiate ()
        {
            return new MovementComponent
            {
                LocomotionParameters = LocomotionParameters,
                ObstacleThresholds = (ObstacleThresholds) ObstacleThresholds.Instantiate ()
            };
        }
    }
}
