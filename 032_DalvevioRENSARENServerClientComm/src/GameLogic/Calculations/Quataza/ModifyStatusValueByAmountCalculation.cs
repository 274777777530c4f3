/*
 * Two calculations adjust a status value on their target. One uses a fixed Delta set on the
 * calculation. The other uses the amount the executing entity holds in the same status value. The
 * fixed variant yields a result that applies its delta through the status value system, while the
 * executing-entity variant hands its delta to ModifyEntityStatusValueCalculationResult.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class ModifyStatusValueByAmountCalculation : ASharedEntityCalculation
    {
        public int StatusValueId { get; set; }

        public float Delta { get; set; }

        [UsedImplicitly]
        public ModifyStatusValueByAmountCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new ModifyStatusValueByAmountCalculationResult(entity, StatusValueId, Delta);
        }
    }

    public class ModifyStatusValueByAmountCalculationResult : ACalculationResult
    {
        private readonly float mDelta;
        private readonly int mStatusValueId;

        public ModifyStatusValueByAmountCalculationResult(Entity target, int statusValueId, float delta) : base(target)
        {
            mStatusValueId = statusValueId;
            mDelta = delta;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // Targets lacking the status value are left unchanged rather than gaining it.
            if (Target.HasStatusValue(mStatusValueId))
            {
                gameworldInstance.MetaSystemsContext.StatusValueSystem.ApplyDelta(Target, mStatusValueId, mDelta);
            }
            return ControlFlowResult.Continue;
        }
    }

    public class ModifyStatusValueByExecutingEntityCalculation : ASharedEntityCalculation
    {
        public int StatusValueId { get; set; }

        [UsedImplicitly]
        public ModifyStatusValueByExecutingEntityCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            // ?. makes a missing executing entity compare as null, and null == true is false, so a
            // missing entity and a missing container both fall through to return null.
            if (calculationParameters.ExecutingEntity?.TryGetComponent(out StatusValueContainer statusValueContainer) == true)
            {
                // An executing entity without this status value gives 0; for example, a value of 5
                // is passed on as a delta of 5.
                var delta = statusValueContainer.GetByIdOrReturnDefault(StatusValueId, 0);

                return new ModifyEntityStatusValueCalculationResult(entity, StatusValueId, delta);
            }
            return null;
        }
    }
}
