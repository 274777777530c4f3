using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;

namespace RENSAREN.Client.Metagameplay
{
    /// <summary>
    /// The loadout's ship slot; null while no ship is chosen. ValueChanged fires only when another
    /// agent is set.
    /// </summary>
    public class ObservableLoadoutAgentSlot : ObservableVariable<IObservableLoadoutAgent>
    {
        public ObservableLoadoutAgentSlot(IObservableLoadoutAgent value) : base(value)
        {
        }
    }
}
