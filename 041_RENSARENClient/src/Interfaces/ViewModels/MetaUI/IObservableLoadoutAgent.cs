/*
 * Loadout agent with a fixed template id and an observable-variable skin id.
 */
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI
{
	public interface IObservableLoadoutAgent
	{
        ulong TemplateId { get; }

        IObservableVariable<int> SkinId { get; }
	}
}
