/*
 * Combines several field-of-view visualizations behind one interface. Update forwards the entity,
 * its visible cells and the own-entity flag to each inner visualization in the order they were
 * added.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.Client.Visualization
{
    public class CombinedFieldOfViewVisualization : IFieldOfViewVisualization, IFieldOfViewVisualizations
    {
        private readonly List<IFieldOfViewVisualization> mInnerVisualizations = new List<IFieldOfViewVisualization>();

        public void Add(IFieldOfViewVisualization visualization)
        {
            // There is no duplicate check: adding the same visualization twice makes Update call
            // it twice, and Remove takes out only one occurrence.
            mInnerVisualizations.Add(visualization);
        }

        public IEnumerable<T> Get<T>() where T : IFieldOfViewVisualization
        {
            // ToArray returns a snapshot, so a later Add or Remove does not change a result that
            // was already returned.
            return mInnerVisualizations.OfType<T>().ToArray();
        }

        public void Remove(IFieldOfViewVisualization visualization)
        {
            mInnerVisualizations.Remove(visualization);
        }

        public void Update(Entity entity, HashSet<IntVector2D> visibleCells, bool isOwnEntity)
        {
            foreach (var visualization in mInnerVisualizations)
            {
                visualization.Update(entity, visibleCells, isOwnEntity);
            }
        }
    }
}
