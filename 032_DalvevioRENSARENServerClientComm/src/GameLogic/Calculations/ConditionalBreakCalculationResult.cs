/*
 * Turns a deferred true/false check into a calculation result. The check runs only when logic
 * state changes are applied, and its outcome decides whether the calculation chain continues or
 * breaks. It adds no visualization.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class ConditionalBreakCalculationResult : ICalculationResult
    {
        readonly Func<bool> mCondition;

        public ConditionalBreakCalculationResult(Func<bool> condition) 
        {
            mCondition = condition;
        }

        public IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            return null;
        }

        LogicStateResult ICalculationResult.ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // True gives Continue and false gives Break. The condition runs at this moment, so it
            // sees the game state left by results applied before it.
            return new LogicStateResult{Result = mCondition() ? ControlFlowResult.Continue : ControlFlowResult.Break};
        }
    }
}
