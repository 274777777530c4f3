/*
 * Bundles the drag source and target with the kind of input that caused the drop.
 */
namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents.DragAndDrop
{
    public enum DropType {MouseUp, MouseDown, Triggered}

    public struct DropArguments
    {
        public DragObjectArguments Actors;
        public DropType Type;
    }
}
