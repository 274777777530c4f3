/*
 * Draws a colored outline of an entity's view area. Update computes the cells in the entity's view
 * cone and filters them by line of sight. For entities not flagged as own, it creates one outline
 * visualizer per entity on first use and draws those cells in a color derived from the entity's
 * index. EntityDiedEvent clears and removes that entity's outline, and Dispose clears all of them.
 */
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Client.Visualization.Picker;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.Events;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.Client.Visualization
{
    public class EnemyFieldOfViewVisualization : IFieldOfViewVisualization
        ,IEventListener<EntityDiedEvent>
    {
        private readonly IAreaCalculator mAreaCalculator;
        private readonly Func<IOutlineVisualizer> mCreateOutlineVisualizer;
        /// <summary>
        /// Next index handed out by GetColorForEntity; it only grows, and indexes are kept after an
        /// entity dies.
        /// </summary>
        private int mNextId;
        private readonly ILineOfSightEvaluator mLineOfSight;
        private readonly Dictionary<Entity, int> mIndex = new Dictionary<Entity, int>();
        private readonly Dictionary<Entity, IOutlineVisualizer> mPerceptionVisualizers = new Dictionary<Entity, IOutlineVisualizer>();

        public EnemyFieldOfViewVisualization(ILineOfSightEvaluator lineOfSight, IAreaCalculator areaCalculator, Func<IOutlineVisualizer> createOutlineVisualizer)
        {
            mCreateOutlineVisualizer = createOutlineVisualizer;
            mAreaCalculator = areaCalculator;
            mLineOfSight = lineOfSight;
        }

        public void Dispose()
        {
            foreach (var visualizer in mPerceptionVisualizers.Values)
            {
                visualizer.Clear();
            }
            mPerceptionVisualizers.Clear();
        }

        public void On(EntityDiedEvent eventData)
        {
            IOutlineVisualizer visualizer;
            // Only the outline is dropped; the entity keeps its color index in mIndex.
            if (mPerceptionVisualizers.TryGetValue(eventData.Entity, out visualizer))
            {
                visualizer.Clear();
                mPerceptionVisualizers.Remove(eventData.Entity);
            }
        }

        public void Update(Entity entity, HashSet<IntVector2D> visibleCells, bool isOwnEntity)
        {
            var sightParameters = new EntitySightParameters(entity);
            var originatingLosEntity = sightParameters.LosEntity;
            
            var coneCells = mAreaCalculator.CalculateConeArea(
                sightParameters.Position, 
                sightParameters.ViewDirection, 
                sightParameters.ViewRangeFar, 
                sightParameters.ViewAngle);
            
            // The incoming visibleCells argument is replaced by the cone cells that pass the
            // line-of-sight test, so the caller's set is neither used nor changed.
            visibleCells = new HashSet<IntVector2D>(AreaCalculator.ApplyLineOfSight(coneCells, mLineOfSight, originatingLosEntity));
            
            // Own entities have their visible cells computed but get no outline drawn.
            if(isOwnEntity)
                return;
            
            IOutlineVisualizer outlineVisualizer;
            // There is one outline visualizer per entity, created on its first update and reused
            // afterwards.
            if (!mPerceptionVisualizers.TryGetValue(entity, out outlineVisualizer))
            {
                outlineVisualizer = mCreateOutlineVisualizer();
                mPerceptionVisualizers[entity] = outlineVisualizer;
            }

            var color = GetColorForEntity(entity);
            outlineVisualizer.Visualize(new CellPositionSet(visibleCells), color);
        }

        private Color GetColorForEntity(Entity entity)
        {
            int id;
            if (!mIndex.TryGetValue(entity, out id))
            {
                id = mNextId++;
                mIndex[entity] = id;
            }

            // Hue is the entity's index divided by the number of indexed entities, so it stays in
            // [0,1), and existing colors shift as more entities appear. With two entities, indexes
            // 0 and 1 give hues 0 and 0.5; after a third appears, the second entity's hue becomes
            // 1/3.
            var hue = id / ((float)mIndex.Count);
            var saturation = 1.0f;
            var value = 1.0f;

            var color =UnityEngine.Color.HSVToRGB(hue, saturation, value);
            // Full saturation and value with alpha about one half, so the outline is
            // semi-transparent.
            return new RENSAREN.Core.Compatibility.Color
            {
                R = color.r,
                G = color.g,
                B = color.b,
                A = 0.5019608f
            };
        }

        /// <summary>
        /// Factory whose visualizers are PrefabOutlineVisualizers on the given runtime grid, each
        /// using the perception outline marker prefab path.
        /// </summary>
        public static EnemyFieldOfViewVisualization Create(
            IRuntimeGrid runtimeGrid,
            IAreaCalculator areaCalculator,
            ILineOfSightEvaluator lineOfSight)
        {
            return new EnemyFieldOfViewVisualization(
                lineOfSight,
                areaCalculator, 
                ()=> new PrefabOutlineVisualizer(runtimeGrid, "GridVisualization\\PerceptionOutline\\OutlineMarker"));
        }
    }
}
