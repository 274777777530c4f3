/*
 * Exposes an item's quantity, durability, durability state and additional-space modifiers as
 * observables.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Core.Compatibility.Components;

namespace RENSAREN.Client.Mission.State
{
    public interface IItemVisualStateComponent : IVisualStateComponent, IComponent
    {
        IObservableValue<int> Quantity { get; }
        IObservableValue<float> Durability { get; }
        IObservableValue<int> DurabilityState { get; }
        IObservableCollection<StatusValueModifier> AdditionalSpaceModifier { get; }
        /// <summary>
        /// Skill cost modifiers are looked up per skill id, not held as one list.
        /// </summary>
        IObservableCollection<StatusValueModifier> GetSkillCostModifier( int skillId );
    }
}
