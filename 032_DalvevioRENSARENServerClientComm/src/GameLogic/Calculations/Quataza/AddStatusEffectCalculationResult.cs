/*
 * Adds a status effect, looked up by id in the game data's status effect table, to the target
 * entity when the state change is applied, and always lets control flow continue. Unlike the
 * add-or-reset variant, it does not look for an effect the target already has.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class AddStatusEffectCalculationResult : ACalculationResult
    {
        private readonly int mId;


        //===========================================================
        //  Constructor
        //===========================================================
        #region Constructor

        public AddStatusEffectCalculationResult(Entity target, int id) : base(target)
        {
            mId = id;
        }

        #endregion


        //===========================================================
        //  Functions
        //===========================================================

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // When TryGet finds nothing for the id, nothing changes. Otherwise an instance is
            // added even if the target already holds an effect with this id.
            if (gameworldInstance.StaticData.GameData.StatusEffects.TryGet(mId, out var statusEffectComponent))
            {
                gameworldInstance.MetaSystemsContext.EntitySystem.AddComponent(Target, statusEffectComponent.InstantiateIfNecessary());
            }
            return ControlFlowResult.Continue;
        }
    }
}
