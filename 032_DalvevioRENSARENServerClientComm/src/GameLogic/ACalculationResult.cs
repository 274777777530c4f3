/*
 * Base for calculation results that act on one target entity, with do-nothing defaults that
 * subclasses override. Applying state changes runs one overridable step and wraps its control-flow
 * outcome; no visualization item is produced.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public abstract class ACalculationResult : ICalculationResult
    {
        /// <summary>
        /// Set once by the constructor; derived results can read it but not replace it.
        /// </summary>
        protected Entity Target { get; private set; }

        protected ACalculationResult(Entity target)
        {
            Target = target;
        }

        public virtual LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem,
                                                               IGameworldInstance gameworldInstance)
        {
            // Goes through the overridable single step, so a subclass that overrides only
            // ApplySingleStateChange still changes the wrapped result.
            return new LogicStateResult { Result = ApplySingleStateChange(entitySystem, gameworldInstance) };
        }

        public virtual Visualization.IVisualizationItem
            CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            return null;
        }

        public virtual ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem,
                                                                IGameworldInstance gameworldInstance)
        {
            return ControlFlowResult.Continue;
        }
    }
}
