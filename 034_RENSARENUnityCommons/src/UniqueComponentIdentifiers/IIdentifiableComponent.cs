/*
 * A component that runs whatever function call is passed to Execute.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations;

namespace RENSAREN.UnityCommons.UniqueComponentIdentifiers
{
    public interface IIdentifiableComponent
    {
        void Execute(IIdentifiableComponentFunctionCall functionCall);
    }
}
