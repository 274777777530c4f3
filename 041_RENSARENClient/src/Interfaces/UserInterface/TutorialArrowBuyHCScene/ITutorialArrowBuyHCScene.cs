using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialArrowBuyHCScene
{
    /// <summary>
    /// The Tutorial Arrow Buy HCScene; its callers use only the members of IDynamicWindowScene.
    /// </summary>
    public interface ITutorialArrowBuyHCScene : IDynamicWindowScene
    {
    }
}
