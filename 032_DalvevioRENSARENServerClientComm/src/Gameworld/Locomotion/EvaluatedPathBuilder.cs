/*
 * Collects evaluated positions one at a time for a single moving entity and turns them into an
 * EvaluatedPath. For each step, Add works out from the perception result which entities the mover
 * appears for and disappears for. The two With methods set path-wide values, in any order, before
 * BuildPath; values never set stay null and false.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Core.Compatibility.Math;
using Vector3D = RENSAREN.Core.Compatibility.Math.Vector3D;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    public class EvaluatedPathBuilder
    {
        #region Fields

        /// <summary>
        /// The mover; Add looks for it in each perception change's appearing and disappearing agent
        /// lists.
        /// </summary>
        private readonly Entity mEntity;
        private readonly List<EvaluatedPathPosition> mPositions = new List<EvaluatedPathPosition>();
        private ILocomotionParameters mLocomotionParameters;
        private bool mIsAllowedToModifyOverrides;

        #endregion Fields

        #region Constructors

        public EvaluatedPathBuilder(Entity entity)
        {
            mEntity = entity;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// perceptionResult must not be null, since its Changes are read straight away. Every call
        /// appends, so positions keep the order in which they were added, and a grid cell added
        /// twice appears twice.
        /// </summary>
        public void Add(IntVector2D gridPosition, Vector3D worldPosition, PerceptionResult perceptionResult,
                        IEnumerable<IdentifiableVisualization> visualizations,
                        EvaluatedPathPosition.EvaluatedProperties properties,
                        MovementVisibilityState? visibilityStateOverride)
        {
            // Takes the entity of each perception change whose AppearingAgentsNear contains the
            // mover. The HashSet collapses duplicates when one entity has several matching
            // changes.
            HashSet<Entity> appearingFor = new HashSet<Entity>(
                                                               perceptionResult.Changes.Where(
                                                                                              u =>
                                                                                              u.AppearingAgentsNear
                                                                                               .Contains(mEntity)).Select
                                                                   (u => u.Entity));
            // Same selection against DisappearingAgents; an entity can land in both sets if its
            // changes list the mover in both.
            HashSet<Entity> disappearingFor = new HashSet<Entity>(
                                                                  perceptionResult.Changes.Where(
                                                                                                 u =>
                                                                                                 u.DisappearingAgents
                                                                                                  .Contains(mEntity))
                                                                                  .Select(u => u.Entity));

            EvaluatedPathPosition evaluatedPathPosition =
                new EvaluatedPathPosition(gridPosition, worldPosition, perceptionResult, visualizations, properties)
                    {
                        AppearingFor = appearingFor,
                        DisappearingFor = disappearingFor,
                        VisibilityStateOverride = visibilityStateOverride
                    };

            mPositions.Add(evaluatedPathPosition);
        }

        public EvaluatedPathBuilder WithLocomotionParameters(ILocomotionParameters locomotionParameters)
        {
            mLocomotionParameters = locomotionParameters;
            return this;
        }

        public EvaluatedPathBuilder WithIsAllowedToModifyOverrides(bool isAllowedToModifyOverrides)
        {
            mIsAllowedToModifyOverrides = isAllowedToModifyOverrides;
            return this;
        }

        /// <summary>
        /// Passes the builder's own list, not a copy. Positions added after this call also appear
        /// in the returned path, and calling BuildPath twice yields two paths over one list.
        /// </summary>
        public EvaluatedPath BuildPath()
        {
            return new EvaluatedPath(mPositions, mLocomotionParameters, mIsAllowedToModifyOverrides);
        }

        #endregion Methods
    }
}
