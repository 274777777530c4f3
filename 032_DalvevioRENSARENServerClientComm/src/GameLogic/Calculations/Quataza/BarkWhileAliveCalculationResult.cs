/*
 * Holds one bark request and turns it into a visualization item on demand. Global barks go
 * straight to the factory without any check on the target. Per-entity barks return null when the
 * target is dead, unconscious, has just died or has no positive health.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class BarkWhileAliveCalculationResult : ACalculationResult
    {
        private readonly string mTextReference;
        private readonly bool mGlobal;
        private readonly int mChance;
        private IRandomNumberGenerator mRng;

        public BarkWhileAliveCalculationResult(Entity target, string textReference, bool global, int chance): base(target)
        {
            this.mGlobal = global;
            this.mTextReference = textReference;
            this.mChance = chance;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            if (this.mGlobal)
                return visualizationItemFactory.CreateGlobalBarkVisualizationItem(this.mTextReference, this.mChance);

            // Health defaults to 0 when the status value is missing, so an entity without a health
            // value never barks; the negated comparison also rejects NaN.
            if (Target.IsAgentDeadOrUnconscious() || Target.AgentJustDied() || !(Target.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.Health, 0f) > 0)) return null;
            return visualizationItemFactory.CreateBarkVisualizationItem(Target, this.mTextReference, this.mChance);
        }
    }
}
