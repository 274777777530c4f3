/*
 * Declares the same ten members as the table connector interface but stands apart from it. Code
 * written against one cannot use the other without an implementation of both.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors
{
    public interface ITablePositionedConnectionComponent : ILogicConnectorComponent
    {
        void Reposition();

        void AddSpacing();

        void Add(IUserInterfaceBase panel);

        void Remove(IUserInterfaceBase panel);

        void ClearAllContent();

        void Add(IUserInterfaceBase[] panels);

        void SetElementVisibility(IUserInterfaceBase panel, bool isVisible);

        void AddFirst(IUserInterfaceBase panel);

        bool AdjustDepth { get; set; }

        void MoveElementToEnd(IUserInterfaceBase panel);
    }
}
