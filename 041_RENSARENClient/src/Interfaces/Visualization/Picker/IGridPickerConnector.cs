/*
 * Connects mouse input to the grid picker, and its handler has the (sender, args) shape of an
 * EventHandler subscription.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using RENSAREN.UnityCommons.Utilities.ComponentSystem;

namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    public interface IGridPickerConnector : IUnityConnector
    {
        void HandleMouseClick(object sender, MouseActionEventArgs e);
    }
}
