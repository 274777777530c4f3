/*
 * Describes a combat player: a fixed name and an observable master image.
 */
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels.CombatUi
{
	public interface ICombatPlayerViewModel
	{
		string Name { get; }
        IObservableValue<string> MasterImage { get; }
    }
}
