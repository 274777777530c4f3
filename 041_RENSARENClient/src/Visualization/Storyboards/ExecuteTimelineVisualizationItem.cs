/*
 * Plays a timeline prefab as a visualization step. The timeline is created through
 * ITimelineController in the constructor, with the source and target visuals, the target
 * positions, the camera, the calculation context and the item's finish callback. Execute only
 * starts it, and the timeline reports completion through that callback.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations.TimelineContext;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using Dalvevio.Unity.Timelines.Interfaces;

namespace RENSAREN.Client.Visualization.Storyboards
{
    using ITimelineController = RENSAREN.Client.Visualization.Campaign.ITimelineController;
    public class ExecuteTimelineVisualizationItem : AVisualizationItem
    {
        private readonly ITimeline mTimeline;
        private readonly string mTimelinePrefabPath;

        public ExecuteTimelineVisualizationItem(ITimelineController timelineController, Guid id, IVisualEntity source, IVisualEntity target,
            IntVector2D targetPosition, IntVector2D originalTargetPosition, 
            IGameCamera activeCamera, string timelinePrefab, ITimelineCalculationContext context)
        {
            mTimelinePrefabPath = timelinePrefab;
            // The timeline is built here and not in Execute, so creation happens when the item is
            // constructed. The finish callback it receives is taken at that time.
            mTimeline = timelineController.CreateTimeline(id, source, target, targetPosition, originalTargetPosition, timelinePrefab, activeCamera, GetFinishCallback(),context);
        }

        public override void Execute()
        {
            try
            {
                mTimeline.StartTimeline();
            }
            catch (Exception e)
            {
                // The exception is rethrown with the prefab path in its message so the logged
                // error names the failing timeline. The original exception is kept as the inner
                // exception.
                throw new Exception($"Error executing timeline '{mTimelinePrefabPath}':\n{e}", e);
            }
        }
        
        public override string ToString()
        {
            return $"{nameof(ExecuteTimelineVisualizationItem)}({mTimeline})";
        }
    }
}
