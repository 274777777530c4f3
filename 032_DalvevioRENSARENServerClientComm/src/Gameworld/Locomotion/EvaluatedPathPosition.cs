/*
 * Describes one step of an evaluated path: its grid cell, world position, the perception result at
 * that step, its visualizations and its terrain properties. EvaluatedProperties records link and
 * cell heights, how height is overcome and a dead flag. It also holds one line-of-sight,
 * concealment and cover description per direction, which HasAny lets callers test with a
 * predicate. The constructor fixes the step's data, while AppearingFor, DisappearingFor and the
 * visibility override stay settable; EvaluatedPathBuilder.Add fills them in its object
 * initializer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Core.Compatibility.Math;
using Vector3D = RENSAREN.Core.Compatibility.Math.Vector3D;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    public class EvaluatedPathPosition
    {
        public class EvaluatedProperties
        {
            #region Fields

            /// <summary>
            /// Keyed through DirectionTypeEqualityComparer, so lookups use that comparer's notion
            /// of equal directions instead of the default one.
            /// </summary>
            private readonly Dictionary<DirectionType, EvaluatedLink> mLinks =
                new Dictionary<DirectionType, EvaluatedLink>(DirectionTypeEqualityComparer.Instance);

            #endregion Fields

            #region Constructors

            /// <summary>
            /// All arguments are optional, so new EvaluatedProperties() gives heights of 0 and
            /// HeightConquerType.Default.
            /// </summary>
            public EvaluatedProperties(float linkHeight = 0, float cellHeight = 0,
                                       HeightConquerType heightConquerType = HeightConquerType.Default)
            {
                LinkHeight = linkHeight;
                CellHeight = cellHeight;
                HeightConquerType = heightConquerType;
            }

            #endregion Constructors

            #region Properties

            public float LinkHeight { get; }
            public float CellHeight { get; }

            public HeightConquerType HeightConquerType { get; }

            public IEnumerable<KeyValuePair<DirectionType, EvaluatedLink>> Links
            {
                // Exposes the dictionary only as a sequence of pairs; its enumeration order is the
                // dictionary's, not any direction order.
                get { return mLinks; }
            }

            /// <summary>
            /// Settable after construction, unlike the heights and height conquer type.
            /// </summary>
            public bool IsDead { get; set; }

            #endregion Properties

            #region Methods

            public void AddLink(DirectionType direction, CellLoSBlockingType lineOfSightBlockingType,
                                CellConcealmentType concealmentType, CellCoverType coverType)
            {
                // Dictionary.Add throws ArgumentException if a link already exists for a direction
                // the comparer sees as equal, rather than replacing it.
                mLinks.Add(direction,
                           new EvaluatedLink(lineOfSightBlockingType, concealmentType, coverType));
            }

            public bool HasAny(Func<DirectionType, EvaluatedLink, bool> check)
            {
                // Returns false when no links were added, and stops at the first link for which
                // check returns true.
                return mLinks.Any(kvp => check(kvp.Key, kvp.Value));
            }

            #endregion Methods

            public class EvaluatedLink
            {
                #region Constructors

                /// <summary>
                /// Internal, so code outside this assembly can obtain links only through AddLink.
                /// </summary>
                internal EvaluatedLink(CellLoSBlockingType lineOfSightBlockingType, CellConcealmentType concealmentType,
                                       CellCoverType coverType)
                {
                    LineOfSightBlockingType = lineOfSightBlockingType;
                    ConcealmentType = concealmentType;
                    CoverType = coverType;
                }

                #endregion Constructors

                #region Properties

                public CellLoSBlockingType LineOfSightBlockingType { get; }
                public CellConcealmentType ConcealmentType { get; }

                public CellCoverType CoverType { get; }

                #endregion Properties
            }
        }

        #region Constructors

        public EvaluatedPathPosition(IntVector2D gridPosition, Vector3D position, PerceptionResult perceptionResult,
                                     IEnumerable<IdentifiableVisualization> visualizations,
                                     EvaluatedProperties properties)
        {
            GridPosition = gridPosition;
            Position = position;
            PerceptionResult = perceptionResult;
            Visualizations = visualizations;
            Properties = properties;
        }

        #endregion Constructors

        #region Properties

        public IntVector2D GridPosition { get; }
        public Vector3D Position { get; }
        public PerceptionResult PerceptionResult { get; }
        public IEnumerable<IdentifiableVisualization> Visualizations { get; }
        public EvaluatedProperties Properties { get; }
        /// <summary>
        /// Null until set; the builder fills this, DisappearingFor and VisibilityStateOverride
        /// right after construction.
        /// </summary>
        public IEnumerable<Entity> AppearingFor { get; set; }

        public IEnumerable<Entity> DisappearingFor { get; set; }

        /// <summary>
        /// Nullable; stays null when the builder is given no override.
        /// </summary>
        public MovementVisibilityState? VisibilityStateOverride { get; set; }

        #endregion Properties
    }
}
