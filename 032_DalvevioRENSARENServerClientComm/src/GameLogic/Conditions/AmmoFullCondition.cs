/*
 * Passes when the executing entity, not the source, has a status value container holding an Ammo
 * value that is at its maximum; a missing container or a missing Ammo value yields false. Instance
 * gives one shared, lazily created object.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    ///<summary>
    /// A condition that checks if the executing entities has the maximum amount of ammunition.
    ///</summary>
    public class AmmoFullCondition : ASourceCondition, IBaseCondition
    {
        private static AmmoFullCondition sInstance;
        public static AmmoFullCondition Instance => sInstance ?? (sInstance = new AmmoFullCondition());

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            return context.ExecutingEntity.TryGetComponent(out StatusValueContainer svc) &&
                   svc.TryGet(GameLogicIDs.ItemStatusValues.Ammo, out var statusValue) &&
                   statusValue.IsAtMaximum;
        }
    }
}
