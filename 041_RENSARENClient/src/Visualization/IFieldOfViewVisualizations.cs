/*
 * A composite: it is itself a visualization and holds others, which can be added, removed and
 * queried by type through Get<T>.
 */
using System.Collections.Generic;

namespace RENSAREN.Client.Visualization
{
    public interface IFieldOfViewVisualizations : IFieldOfViewVisualization
    {
        void Add(IFieldOfViewVisualization visualization);

        IEnumerable<T> Get<T>() where T : IFieldOfViewVisualization;

        void Remove(IFieldOfViewVisualization visualization);
    }
}
