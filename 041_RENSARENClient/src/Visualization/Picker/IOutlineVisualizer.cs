/*
 * Disposable visualizer that outlines a set of cell positions; the color parameter is optional and
 * defaults to null.
 */
using Dalvevio.RENSAREN.ServerClientCommons;
using RENSAREN.Core.Compatibility;
using System;


namespace RENSAREN.Client.Visualization.Picker
{
    public interface IOutlineVisualizer : IDisposable
    {
        void Visualize(ICellPositionSet outlinedArea, Color color = null);

        void Clear();
    }
}
