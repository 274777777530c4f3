/*
 * Holds a status effect id and turns each entity into a result that strips status effect
 * components with that id. The same file defines the result that removes afflictions by id. It
 * gathers the target's active affliction state components with the id, adds the deactivated ones
 * too when the flag is set, and removes every gathered one through the affliction system. Status
 * effects are removed through the entity system's RemoveComponent instead. Both results return
 * Continue whether or not anything matched.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

 namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class RemoveStatusEffectsWithIdCalculation : ASharedEntityCalculation
    {
        public int StatusEffectId { get; set; }

        [UsedImplicitly]
        public RemoveStatusEffectsWithIdCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new RemoveStatusEffectsWithIdCalculationResult(entity, StatusEffectId);
        }
    }

    public class RemoveAfflictionsWithIdCalculationResult : ACalculationResult
    {
        private readonly int mId;
        private readonly bool mIncludeInactiveComponents;

        public RemoveAfflictionsWithIdCalculationResult(Entity target, int id, bool includeInactiveComponents) : base(target)
        {
            mId = id;
            mIncludeInactiveComponents = includeInactiveComponents;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem,
            IGameworldInstance gameworldInstance)
        {
            var afflictions = Target.GetComponents<AfflictionStateComponent>()
                .Where((aff) => aff.AfflictionId == mId).ToList();
            if (mIncludeInactiveComponents)
            {
                // Deactivated matches are appended after the active ones. With the flag set, an
                // entity holding one active and one deactivated component with the id has both
                // removed.
                afflictions.AddRange(Target.GetDeactivatedComponents<AfflictionStateComponent>().Where(aff => aff.AfflictionId == mId));
            }

            foreach (var affliction in afflictions)
            {
                gameworldInstance.AfflictionSystem.Remove(Target, affliction);
            }
            return ControlFlowResult.Continue;
        }
    }

    public class RemoveStatusEffectsWithIdCalculationResult : ACalculationResult
    {
        private readonly int mId;

        public RemoveStatusEffectsWithIdCalculationResult(Entity target, int id) : base(target)
        {
            mId = id;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // ToArray snapshots the matches, so removing components does not change the sequence
            // being walked. For effects with ids 3, 5, 3 and mId 3, two components are removed.
            var toBeRemoved = Target.GetComponents<StatusEffectComponent>().Where(effect => effect.Id == mId).ToArray();
            foreach (var component in toBeRemoved)
            {
                entitySystem.RemoveComponent(Target, component, true);
            }

            return ControlFlowResult.Continue;
        }
    }
}
