using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialArrowShowShipAetherPanel
{
    /// <summary>
    /// The tutorial arrow pointing at the ship's aether; its scene places it.
    /// </summary>
    public interface ITutorialArrowShowShipAetherPanel : IUserInterfaceBase
    {
    }
}
