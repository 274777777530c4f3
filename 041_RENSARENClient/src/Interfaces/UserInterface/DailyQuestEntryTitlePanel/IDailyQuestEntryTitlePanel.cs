using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.DailyQuestEntryTitlePanel
{
    /// <summary>
    /// The Daily Quest Entry Title Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IDailyQuestEntryTitlePanel : IUserInterfaceBase
    {
    }
}
