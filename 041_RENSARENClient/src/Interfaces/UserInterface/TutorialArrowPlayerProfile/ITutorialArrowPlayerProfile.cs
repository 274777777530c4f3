using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialArrowPlayerProfile
{
    /// <summary>
    /// The Tutorial Arrow Player Profile panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ITutorialArrowPlayerProfile : IUserInterfaceBase
    {
    }
}
