/*
 * List of Guid-tagged visualization items. Null items are dropped, so AnyVisualization is true
 * only once a real item has been added.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using System;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills
{
    public class VisualizationUnit
    {
        public bool AnyVisualization => Visualizations.Count > 0;

        public void AddSkillResult(Guid guid, IVisualizationItem visualizationItem)
        {
            if (visualizationItem != null)
            {
                Visualizations.Add(new IdentifiableVisualization(guid, visualizationItem));
            }
        }

        public List<IdentifiableVisualization> Visualizations { get; } = new List<IdentifiableVisualization>();
    }
}
