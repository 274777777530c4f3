/*
 * Declares a soft currency panel with two SetData overloads that both take a soft currency balance
 * view model. One adds a UI context. The other adds a level up title panel and an update
 * dispatcher.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.LevelUpTitlePanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.Interfaces.UserInterface.SoftCurrencyPanel
{
    public interface ISoftCurrencyPanel : IUserInterfaceBase, IValidProvider
    {
        void SetData(ISoftCurrencyBalanceViewModel softCurrencyBalance, IUIContext uiContext);
        void SetData(ISoftCurrencyBalanceViewModel softCurrencyBalance, ILevelUpTitlePanel panel, IUpdateDispatcher updateDispatcher);
    }
}
