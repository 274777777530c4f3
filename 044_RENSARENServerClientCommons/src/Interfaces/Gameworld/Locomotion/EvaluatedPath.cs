/*
 * Bundles a sequence of evaluated path positions with a flag telling whether the path was
 * ambushed. The path can be enumerated as positions or projected to plain vectors.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    using RENSAREN.Core.Compability.Interfaces.Math;

    public class EvaluatedPath : IEnumerable<EvaluatedPathPosition>
    {
        /// <summary>
        /// The reference is stored as given, so Positions and IsEmpty re-run the source sequence on
        /// every access, including any lazy query behind it.
        /// </summary>
        private readonly IEnumerable<EvaluatedPathPosition> mPositions;

        public EvaluatedPath(IEnumerable<EvaluatedPathPosition> positions, bool wasAmbushed)
        {
            mPositions = positions;
            this.WasAmbushed = wasAmbushed;
        }

        public IEnumerable<Vector2D> Positions
        {
            get
            {
                return mPositions.Select(p => p.Position);
            }
        }

        public bool IsEmpty
        {
            get
            {
                return !mPositions.Any();
            }
        }

        public bool WasAmbushed { get; private set; }

        public IEnumerator<EvaluatedPathPosition> GetEnumerator()
        {
            // The positions are copied into a list first, so the caller iterates a snapshot taken
            // at the time of this call.
            return mPositions.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
