using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.StatisticsPlayerDialog
{
    /// <summary>
    /// The Statistics Player Dialog panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IStatisticsPlayerDialog : IUserInterfaceBase
    {
    }
}
