/*
 * Factory contract that attaches extension components to logic elements and builds three kinds of
 * root UI from the same height limits and scaling style.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace Dalvevio.Unity.Interfaces.Factories
{
    public interface ILogicFactory
    {
        T AddExtensionComponent<T>(ILogicElement element)
            where T : class, IExtensionComponent;

        /// <summary>
        /// The second form also names the logic type. Its new() constraint lets an implementation
        /// create that logic itself.
        /// </summary>
        TComponent AddExtensionComponent<TComponent, TLogic>(ILogicElement element)
            where TComponent : class, IExtensionComponent
            where TLogic : class, IExtensionComponentLogic, new();

        ILogicRoot CreateBasicUI(int manualHeight, int minHeight, int maxHeight, UIRoot.Scaling scalingStyle);

        ILogicRoot CreateDialogUI(int manualHeight, int minHeight, int maxHeight, UIRoot.Scaling scalingStyle);

        ILogicRoot CreateChatUI(int manualHeight, int minHeight, int maxHeight, UIRoot.Scaling scaling);
    }
}
