using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialArrowUpcoming
{
    /// <summary>
    /// The Tutorial Arrow Upcoming panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ITutorialArrowUpcoming : IUserInterfaceBase
    {
    }
}
