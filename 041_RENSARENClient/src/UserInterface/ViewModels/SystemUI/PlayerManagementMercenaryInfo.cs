/*
 * Holds a mercenary's portrait and name strings as two public fields.
 */
namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public class PlayerManagementMercenaryInfo
    {
        public string Portrait;
        public string Name;
    }
}
