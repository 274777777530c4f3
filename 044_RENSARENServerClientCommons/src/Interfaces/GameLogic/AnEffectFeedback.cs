/*
 * Base class for effect feedback, which carries a visualization hint string; each subclass decides
 * how to hand itself to a feedback visitor.
 */
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.GameLogic
{
    public abstract class AnEffectFeedback
    {
        protected AnEffectFeedback()
        {
            VisualizationHint = "Undefined";
        }

        protected AnEffectFeedback(string visualizationHint)
        {
            // The hint is checked against VisualizationHints only here; the parameterless
            // constructor and the public setter do not check it.
            if (!VisualizationHints.Verify(visualizationHint))
                throw new System.ArgumentException(string.Format("Unrecognized VisualizationHint: '{0}'", visualizationHint));

            VisualizationHint = visualizationHint;
        }

        public string VisualizationHint { get; set; }

        public abstract void AcceptBattleStateVisistor(Gameworld.VisualizationFeedback.IFeedbackVisitor visitor);
    }
}
