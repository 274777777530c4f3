using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.ServerClientCommons.Interfaces;

namespace RENSAREN.Client.UserInterface.Observables
{
    /// <summary>
    /// Observable variable of the aether of a ship. A closed type of its own, so bindings and fields need no
    /// generic instantiation of ObservableVariable; ValueChanged fires only when the value changes.
    /// </summary>
    public class ObservableAetherValue : ObservableVariable<AetherValue>
    {
        public ObservableAetherValue()
        {
        }

        public ObservableAetherValue(AetherValue value) : base(value)
        {
        }
    }
}
