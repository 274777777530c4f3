/*
 * Collects, for one agent, records of points of interest and of enemies' last known positions. The
 * enemy positions are sorted into team-invisible, private-visible and team-visible lists, and one
 * last suspicious position is chosen. The Set methods append to the existing lists and never clear
 * them, so calling one twice adds the entries twice. Each record wraps the result of Copy on the
 * source point, not the source object itself.
 */
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Results
{
    public class AIAgentLastKnownPositionsResult
    {
        public List<RecordedPointOfInterest> RecordedPointsOfInterest { get; } = new List<RecordedPointOfInterest>();
        public List<RecordedPointOfInterest> TeamInvisibleLastKnownPositions { get; } = new List<RecordedPointOfInterest>();
        public List<RecordedPointOfInterest> TeamVisibleLastKnownPositions { get; } = new List<RecordedPointOfInterest>();
        public List<RecordedPointOfInterest> PrivateVisibleLastKnownPositions { get; } = new List<RecordedPointOfInterest>();
        /// <summary>
        /// Stays IntVector2D.InvalidVector until SetLSP assigns it, and SetLSP can assign
        /// InvalidVector again.
        /// </summary>
        public IntVector2D LastSuspiciousPosition { get; set; } = IntVector2D.InvalidVector;
        public bool IsFarEnemyLSP { get; set; }

        public void SetPoI(List<PointOfInterest> pointsOfInterests)
        {
            // Appends one record per point in input order. A null list makes Select throw
            // ArgumentNullException before anything is added.
            RecordedPointsOfInterest.AddRange(pointsOfInterests.Select(PointOfInterestToRecordedPointOfInterest));
        }

        private RecordedPointOfInterest PointOfInterestToRecordedPointOfInterest(PointOfInterest pointOfInterest)
        {
            return new RecordedPointOfInterest {PointOfInterest = pointOfInterest.Copy()};
        }

        public void SetSnapshots(List<IAgentSnapshot> invisibleEnemySnapshots,
            List<IAgentSnapshot> privateVisibleEnemySnapshots, List<IAgentSnapshot> visibleEnemySnapshots)
        {
            // Snapshots without a last known position are dropped from every list, because each
            // list filters on HasLastKnownPosition.
            TeamInvisibleLastKnownPositions.AddRange(invisibleEnemySnapshots.Where(a => a.HasLastKnownPosition()).Select(AgentSnapShotToLastKnownPositionRecord));
            PrivateVisibleLastKnownPositions.AddRange(privateVisibleEnemySnapshots.Where(a => a.HasLastKnownPosition()).Select(AgentSnapShotToLastKnownPositionRecord));
            // Enemies also present in the private-visible list are left out here, so an enemy
            // lands in at most one of the two visible lists. For example, visible {A, B} with
            // private {B} gives team-visible {A}. Contains uses the snapshot type's equality,
            // which is reference equality unless Equals is overridden. It scans the private list
            // once per visible snapshot.
            TeamVisibleLastKnownPositions.AddRange(visibleEnemySnapshots.Where(a => a.HasLastKnownPosition() && !privateVisibleEnemySnapshots.Contains(a)).Select(AgentSnapShotToLastKnownPositionRecord));
        }

        private static RecordedPointOfInterest AgentSnapShotToLastKnownPositionRecord(IAgentSnapshot agentSnapshot)
        {
            return new RecordedPointOfInterest {PointOfInterest = agentSnapshot.LastKnownPosition.Copy()};
        }

        public void SetLSP(IntVector2D lastHeardNoisePosition, IntVector2D lastFarDisappearedEnemyPosition)
        {
            // A valid far-disappeared enemy position takes precedence over the noise position.
            // Noise (3,4) with enemy InvalidVector gives (3,4) and IsFarEnemyLSP false. Enemy
            // (8,1) gives (8,1) and true. If both positions are invalid, the result is
            // InvalidVector.
            var isFarEnemyLsp = lastFarDisappearedEnemyPosition != IntVector2D.InvalidVector;

            IsFarEnemyLSP = isFarEnemyLsp;
            LastSuspiciousPosition = isFarEnemyLsp ? lastFarDisappearedEnemyPosition : lastHeardNoisePosition;
        }

        /// <summary>
        /// Serves as the element type of every list above, holding one copied point of interest.
        /// </summary>
        public class RecordedPointOfInterest
        {
            public PointOfInterest PointOfInterest { get; set; }
        }
    }
}
