using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.ContentAchievementPanel
{
    /// <summary>
    /// The Content Achievement Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IContentAchievementPanel : IUserInterfaceBase
    {
    }
}
