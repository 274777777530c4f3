/*
 * Removes components from entities in three ways. RemoveAllComponentsCalculation produces a result
 * that, when applied, queues one RemoveComponentCalculationResult per component of type T on the
 * target. Each of those removes its component through the entity system. For a state component, it
 * also queues a RemoveCurrentStateCalculationResult so the state system drops that state
 * afterwards. SourceRemoveComponentCalculation bypasses results and removes components of type T
 * from the source directly while the activity is applied.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Components;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class RemoveAllComponentsCalculation<T> : ASharedEntityCalculation where T : IInstantiableComponent
    {
        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new RemoveAllComponentsCalculationResult<T>(entity);
        }
    }

    public class RemoveAllComponentsCalculationResult<T> : ACalculationResult where T : IInstantiableComponent
    {
        public RemoveAllComponentsCalculationResult(Entity target) : base(target)
        {
        }

        public override LogicStateResult ApplyLogicStateChanges( EntitySystem entitySystem, IGameworldInstance gameworldInstance)            
        {
            var result = new LogicStateResult
            {
                Result = ControlFlowResult.Continue
            };

            // Removal is split into queued results, one per component found, instead of being done
            // inside this loop; with no matching components, the result only carries Continue.
            foreach (T component in Target.GetComponents<T>())
            {
                var removeComponentResult = new RemoveComponentCalculationResult(Target, component);
                result.AddQueued(removeComponentResult);
            }
            return result;
        }
    }
    public class SourceRemoveComponentCalculation<T> : ASourceCalculation where T : class, IComponent
    {
        
        /// <summary>
        /// Nothing is added to the result builder, so the removal happens at once and produces no
        /// result of its own.
        /// </summary>
        public override  void ApplyTo(ActivityParameters activityParameters)
        {
            activityParameters.Source.RemoveComponents<T>();
        }
    }

    public class RemoveComponentCalculationResult : ACalculationResult
    {
        private IInstantiableComponent mComponent;

        public RemoveComponentCalculationResult(Entity target, IInstantiableComponent component) : base(target)
        {
            mComponent = component;
        }
        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            var result = new LogicStateResult
            {
                Result = ControlFlowResult.Continue
            };
            // A null component is logged, and the result is returned without queuing anything.
            if (mComponent == null)
            {
                Logger.Default.Error("RemoveComponentCalculationResult(Entity: '{0}') Entity doesn't have specified component", Target);
                return result;
            }
            // The component is removed from the entity first; the state system is told only
            // afterwards, through the queued result.
            entitySystem.RemoveComponent(Target, mComponent);
            // Only StateComponent instances need the extra state-system step.
            if (mComponent is Components.StateComponent stateComponent)
            {
                var removeCurrentStateResult = new RemoveCurrentStateCalculationResult(Target, stateComponent);
                result.AddQueued(removeCurrentStateResult);
            }
            return result;
        }
    }

    public class RemoveCurrentStateCalculationResult : ACalculationResult
    {
        private Components.StateComponent mStateComponent;
        public RemoveCurrentStateCalculationResult(Entity target, Components.StateComponent component) : base(target)
        {
            mStateComponent = component;
        }
        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // A null state component makes this a no-op that still continues.
            if (mStateComponent == null)
                return ControlFlowResult.Continue;

            gameworldInstance.MetaSystemsContext.StateSystem.RemoveCurrentState(Target, mStateComponent);
            return ControlFlowResult.Continue;
        }
    }
}
