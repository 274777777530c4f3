using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialArrowUpcomingDisplayScene
{
    /// <summary>
    /// The Tutorial Arrow Upcoming Display Scene; its callers use only the members of IUserInterfaceScene.
    /// </summary>
    public interface ITutorialArrowUpcomingDisplayScene : IUserInterfaceScene
    {
    }
}
