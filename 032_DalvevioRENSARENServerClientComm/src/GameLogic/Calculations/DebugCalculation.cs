/*
 * Adds a debugging step to a calculation chain. It changes no game state. When StopExecution is
 * set, its visualization waits for a debug key before going on.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class DebugCalculation: ASharedEntityCalculation
    {
        /// <summary>
        /// Copied into each result when it is generated, so changing it afterwards does not affect
        /// results already made.
        /// </summary>
        public bool StopExecution { get; set; }

        [UsedImplicitly]
        public DebugCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new DebugCalculationResult(entity, StopExecution);
        }
    }

    public class DebugCalculationResult: ACalculationResult
    {
        private readonly bool mStopExecution;

        public DebugCalculationResult(Entity target, bool stopExecution) : base(target)
        {
            mStopExecution = stopExecution;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            if (mStopExecution)
                return visualizationItemFactory.CreateWaitForDebugKey();
            // With StopExecution off, no visualization item is produced, and null stands for none.
            return null;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // Leaves the game state untouched and lets the flow continue.
            return ControlFlowResult.Continue;
        }
    }
}
