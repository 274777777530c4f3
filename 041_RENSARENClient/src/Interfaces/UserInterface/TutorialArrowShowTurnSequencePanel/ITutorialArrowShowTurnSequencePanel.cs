using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialArrowShowTurnSequencePanel
{
    /// <summary>
    /// The tutorial arrow pointing at the turn sequence; its scene places it.
    /// </summary>
    public interface ITutorialArrowShowTurnSequencePanel : IUserInterfaceBase
    {
    }
}
