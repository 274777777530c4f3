using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.DebriefingBlackScreenPanel
{
    /// <summary>
    /// The black screen behind the mission debriefing; the mission end scene places it.
    /// </summary>
    public interface IDebriefingBlackScreenPanel : IUserInterfaceBase
    {
    }
}
