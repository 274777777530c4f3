/*
 * Adapts a plain line-of-sight result to the complex interface. CoverType reads through to the
 * wrapped result on every access, and AgentsInLineOfSight returns a new empty list each time
 * because the plain result carries no agents.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Detection.Result;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map.LineOfSight;

namespace RENSAREN.ServerClientCommons.Gameworld.Map.LineOfSight
{
    public class WrappedResult : ILineOfSightComplexResult, ILineOfSightResult
    {
        private readonly ILineOfSightResult mWrapped;

        public WrappedResult(ILineOfSightResult wrapped)
        {
            mWrapped = wrapped;
        }

        public CellCoverType CoverType
        {
            get { return mWrapped.CoverType; }
        }

        public IEnumerable<Agent> AgentsInLineOfSight
        {
            get
            {
                return new List<Agent>();
            }
        }
    }
}
