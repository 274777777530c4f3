using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialArrowEnemyShipScene
{
    /// <summary>
    /// The Tutorial Arrow Enemy Ship Scene; its callers use only the members of IDynamicWindowScene.
    /// </summary>
    public interface ITutorialArrowEnemyShipScene : IDynamicWindowScene
    {
    }
}
