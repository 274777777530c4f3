/*
 * Declares a daily quest entry panel contract that exposes IsInProgress as an observable boolean
 * with only a getter.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.UserInterface.DailyQuestEntryPanel
{
	public interface IDailyQuestEntryPanel : IUserInterfaceBase, IValidProvider
	{
		IObservableValue<bool> IsInProgress { get; }
	}
}
