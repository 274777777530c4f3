/*
 * Carries a function call over to the visualization side. Applying logic state changes does
 * nothing and simply continues, so the call's only effect is the visualization item that the
 * factory builds from the target, the ignore-target flag and the call.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations {
    public class IdentifiableComponentfunctionCallResult : ICalculationResult {
        private readonly IIdentifiableComponentFunctionCall mFunctionCall;
        private readonly bool mIgnoreTarget;
        private readonly string mTarget;

        public IdentifiableComponentfunctionCallResult(string target, bool ignoreTarget, IIdentifiableComponentFunctionCall functionCall) {
            mTarget = target;
            mIgnoreTarget = ignoreTarget;
            mFunctionCall = functionCall;
        }

        public LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance) {
            return LogicStateResult.Continue;
        }

        public IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory) {
            // Each call asks the factory for a new item built from the same stored values.
            return visualizationItemFactory.CreateIdentifiableComponentFunctionCall(mTarget, mIgnoreTarget, mFunctionCall);
        }
    }
}
