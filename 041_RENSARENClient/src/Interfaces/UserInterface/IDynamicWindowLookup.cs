/*
 * Finds the dynamic window scene for a window id under a logic root.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface
{
    public interface IDynamicWindowLookup
    {
        IDynamicWindowScene Get(ulong windowId, ILogicRoot logicRoot);
    }
}
