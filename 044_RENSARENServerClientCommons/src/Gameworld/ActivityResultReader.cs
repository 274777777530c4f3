/*
 * Reads display data from an ActivityResult's workspace. It extracts the attack pattern cells
 * stored as an ICellPositionSet component. It also extracts the agents and positions reached by an
 * area-of-effect simulation, flattened over all iterations and with duplicates removed. Every
 * method returns an empty result when the workspace is null.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Gameworld.AreaOfEffect;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.AreaOfEffect;

namespace RENSAREN.ServerClientCommons.Gameworld
{
    public class ActivityResultReader
    {
        private readonly ActivityResult mActivityResult;

        public ActivityResultReader(ActivityResult activityResult)
        {
            mActivityResult = activityResult;
        }

        public ICellPositionSet ExtractAttackPatternArea()
        {
            if (mActivityResult.Workspace == null) return CellPositionSet.Empty;

            var cellPositionSets = mActivityResult.Workspace.GetComponents<ICellPositionSet>();

            // When several ICellPositionSet components exist, only the first is used. When there
            // are none, the result is CellPositionSet.Empty.
            ICellPositionSet attackPatternCellAreaDescriptor = cellPositionSets.FirstOrDefaultAotCompatible();

            return attackPatternCellAreaDescriptor ?? CellPositionSet.Empty;
        }
        
        public IEnumerable<int> ExtractAreaOfEffectAffections()
        {
            if (mActivityResult.Workspace == null) return Enumerable.Empty<int>();
            // Per-iteration agent lists are flattened, so an agent affected in iterations 1 and 3
            // appears once. AotCompatibleComparer supplies the equality used by Distinct.
            return GetOrAddAreaOfEffectSimulationResult().AffectedAgentsPerIteration.SelectMany(p => p.Value).Distinct(new AotCompatibleComparer<int>());
        }

        public IEnumerable<IntVector2D> ExtractAreaOfEffect()
        {
            if (mActivityResult.Workspace == null) return Enumerable.Empty<IntVector2D>();
            return GetOrAddAreaOfEffectSimulationResult().AffectedPositionsPerIteration.SelectMany(p => p.Value).Distinct(new AotCompatibleComparer<IntVector2D>());
        }

        /// <summary>
        /// SingleOrAddComponent adds the component when it is missing, so these read methods can
        /// add a component to the workspace.
        /// </summary>
        private AreaOfEffectSimulationResult GetOrAddAreaOfEffectSimulationResult()
        {
            return mActivityResult.Workspace.SingleOrAddComponent<AreaOfEffectSimulationResult>();
        }
    }
}
