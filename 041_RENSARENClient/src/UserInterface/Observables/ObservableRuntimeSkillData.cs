using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.UserInterface.Observables
{
    /// <summary>
    /// Observable variable of the runtime data of the selected skill; null while no skill is selected. A closed type of its own, so bindings and fields need no
    /// generic instantiation of ObservableVariable; ValueChanged fires only when the value changes.
    /// </summary>
    public class ObservableRuntimeSkillData : ObservableVariable<RuntimeSkillData>
    {
        public ObservableRuntimeSkillData()
        {
        }

        public ObservableRuntimeSkillData(RuntimeSkillData value) : base(value)
        {
        }
    }
}
