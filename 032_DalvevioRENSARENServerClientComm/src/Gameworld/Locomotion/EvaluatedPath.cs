/*
 * Holds an ordered movement path that has already been evaluated, with the locomotion parameters
 * used and a flag on whether overrides may be changed. Positions, Entries and enumeration all read
 * the same list. It is held by reference and not copied, so changes made through Entries, or to
 * the list passed to the constructor, show up everywhere.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    public class EvaluatedPath : IEnumerable<EvaluatedPathPosition>
    {
        #region Fields

        private readonly List<EvaluatedPathPosition> mPositions;
        /// <summary>
        /// One instance shared by all callers: its list is a single static object, its parameters
        /// are null and it permits override changes.
        /// </summary>
        public static readonly EvaluatedPath Empty = new EvaluatedPath(new List<EvaluatedPathPosition>(), null, true);
        #endregion Fields

        #region Constructors
        #region Properties

        public IEnumerable<Vector3D> Positions
        {
            // Projected lazily, so each enumeration reads the list as it is at that moment.
            get { return mPositions.Select(p => p.Position); }
        }

        public bool IsEmpty { get { return !mPositions.Any(); } }

        public bool IsAllowedToModifyOverrides { get; }

        public List<EvaluatedPathPosition> Entries { get { return mPositions; } }

        public ILocomotionParameters LocomotionParameters { get; }

        #endregion Properties


        public EvaluatedPath(List<EvaluatedPathPosition> positions, ILocomotionParameters locomotionParameters, bool isAllowedToModifyOverrides)
        {
            IsAllowedToModifyOverrides = isAllowedToModifyOverrides;
            mPositions = positions;
            LocomotionParameters = locomotionParameters;
        }

        #endregion Constructors

        #region Implemented Interfaces

        #region IEnumerable<EvaluatedPathPosition>

        public IEnumerator<EvaluatedPathPosition> GetEnumerator()
        {
            return mPositions.GetEnumerator();
        }

        #endregion IEnumerable<EvaluatedPathPosition>

        #region IEnumerable

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion IEnumerable

        #endregion Implemented Interfaces
    }
}
