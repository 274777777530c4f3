/*
 * Declares a victory or defeat dialog that takes a texture path and exposes its continue button.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface.VictoryDefeatDialogPanel
{
    public interface IVictoryDefeatDialogPanel : IUserInterfaceBase, IValidProvider
    {
        void SetData(string texturePath);

        ILogicButton ContinueButton { get; }
    }
}
