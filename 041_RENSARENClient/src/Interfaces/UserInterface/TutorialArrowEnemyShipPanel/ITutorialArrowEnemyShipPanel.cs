using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialArrowEnemyShipPanel
{
    /// <summary>
    /// The Tutorial Arrow Enemy Ship Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ITutorialArrowEnemyShipPanel : IUserInterfaceBase
    {
    }
}
