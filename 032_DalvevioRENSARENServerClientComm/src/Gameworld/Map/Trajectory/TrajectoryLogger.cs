/*
 * Debug data types for trajectory checks, plus a static holder for the latest TrajectoryDebug. A
 * sample point records its position, grid sample point, validity, distances and free-form debug
 * strings. A TrajectoryDebug groups such points with the result and the links of the path. Setting
 * or clearing the holder raises HasChanged, and nothing shown resets it, so a reader that polls
 * the flag must set it back itself.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory
{
    public class TrajectorySamplePoint
    {
        public string Name;
        public Vector3D Position;
        public Vector3D GridSamplePoint;
        public bool IsValid;
        public float DistanceToLink;
        public float DistancetoStartPoint;
        public List<string> DebugInfo = new List<string>();
    }

    public class TrajectoryValidationPointDebug
    {
        public List<TrajectorySamplePoint> SamplePoints = new List<TrajectorySamplePoint>();
    }

    public class TrajectoryDebug
    {
        public TrajectoryResult TrajectoryResult = null;
        public List<TrajectoryValidationPointDebug> TrajectoryPoints = new List<TrajectoryValidationPointDebug>();
        public List<IRuntimeGridLink> TrajectoryPath = new List<IRuntimeGridLink>();
    }

    public class TrajectoryDebugResult
    {
        public List<TrajectoryDebug> TrajectoryResults = new List<TrajectoryDebug>();
    }

    public class TrajectoryLogger
    {
        /// <summary>
        /// A single shared slot: each new result replaces the previous one.
        /// </summary>
        public static TrajectoryDebug TrajectoryResults = null;
        public static bool HasChanged = false;

        public static void SetTrajectoryResult(TrajectoryDebug result)
        {
            TrajectoryResults = result;
            HasChanged = true;
        }

        public static void Clear()
        {
            TrajectoryResults = null;
            // The flag is raised on clear as well as on set, so consumers learn about removals as
            // well as new data.
            HasChanged = true;
        }
    }
}
