/*
 * Exposes observable damage modifiers for explosives, without extending IVisualStateComponent.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Mission.State
{
    public interface IExplosivesVisualStateComponent
    {
        IObservableCollection<StatusValueModifier> DamageModifiers { get; }
    }
}
