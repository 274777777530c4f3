/*
 * Grid connector that adds and removes UI elements in batches and repositions them on the
 * underlying UIGrid. It has a per-line limit and a flag for depth adjustment.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors
{
    public interface IGridConnectionComponent : ILogicConnectorComponent
    {
        void Reposition();

        void Add(IEnumerable<IUserInterfaceBase> uiElements);

        void Remove(IEnumerable<IUserInterfaceBase> uiElements);

        UIGrid UIGrid { get; }

        bool AdjustDepth { get; set; }

        int MaxPerLine { get; set; }
    }
}
