/*
 * Adds a status effect to the target entity only when it has none with the same id; otherwise it
 * can restart the existing ones. Matching effects are looked up by id. When they exist, the
 * effects are left alone or their duration counters are zeroed, depending on the resetExisting
 * flag. When none exist, a new effect is built from the game data's status effect table. Control
 * flow always continues.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class AddOrResetExistingStatusEffectCalculationResult : ACalculationResult
    {
        private readonly int mId;
        private readonly bool mResetExisting;


        //===========================================================
        //  Constructor
        //===========================================================
        #region Constructor

        public AddOrResetExistingStatusEffectCalculationResult(Entity target, int id, bool resetExisting = false) : base(target)
        {
            mId = id;
            mResetExisting = resetExisting;
        }

        #endregion


        //===========================================================
        //  Functions
        //===========================================================

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // ToList materialises every matching component, so ForEach below touches all
            // duplicates with this id, not just the first.
            var matchingEffects = Target.GetComponents<StatusEffectComponent>().Where(a => a.Id == mId).ToList();
            if (matchingEffects.Any())
            {
                if (mResetExisting)
                {
                    matchingEffects.ForEach(a => a.CurrentDurationCount = 0);
                }
            }
            else
            {
                // The template lookup happens only when the target has no effect with this id, so
                // a second copy is never added here. A null template adds nothing.
                var statusEffectComponent = gameworldInstance.StaticData.GameData.StatusEffects[mId];
                if (statusEffectComponent != null)
                {
                    gameworldInstance.MetaSystemsContext.EntitySystem.AddComponent(Target, statusEffectComponent.InstantiateIfNecessary());
                }
            }
            return ControlFlowResult.Continue;
        }
    }
}
