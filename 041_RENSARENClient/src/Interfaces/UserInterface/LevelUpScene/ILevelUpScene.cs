/*
 * Declares the level-up scene contract. SetData takes the level-up view model, an update
 * dispatcher and a hard currency balance. The scene also exposes its IHardCurrencyPanel, whose
 * SetLevelUpData accepts the same dispatcher and balance types.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.UserInterface.HardCurrencyPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.Interfaces.UserInterface.LevelUpScene
{
	public interface ILevelUpScene : IUserInterfaceScene
	{
		void SetData(ILevelUpSceneViewModel viewModel, IUpdateDispatcher updateDispatcher,IHardCurrencyBalanceViewModel hardCurrencyBalanceViewModel);

		IHardCurrencyPanel HardCurrencyPanel { get; }
	}
}
