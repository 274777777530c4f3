/*
 * Carries a bark into the visualization step: it changes no game state and only builds a bark
 * visualization item. A global bark uses the global factory item. A bark tied to the target
 * depends on the target's condition.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class BarkCalculationResult : ACalculationResult
    {
        private readonly string mTextReference;
        private readonly bool mGlobal;
        private readonly int mChance;
        private IRandomNumberGenerator mRng;



        //===========================================================
        //  Constructor
        //===========================================================
        #region Constructor

        public BarkCalculationResult(Entity target, string textReference, bool global, int chance) : base(target)
        {
            mGlobal = global;
            mTextReference = textReference;
            mChance = chance;
        }

        #endregion


        //===========================================================
        //  Functions
        //===========================================================

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            if (mGlobal)
            {
                return visualizationItemFactory.CreateGlobalBarkVisualizationItem(mTextReference, mChance);
            }
            // Returns null, so no bark appears, when the target is dead or unconscious. The
            // exception is a target that has just died, which still gets its bark. A living,
            // conscious target always gets CreateBarkVisualizationItem with the same text and
            // chance.
            return Target.IsAgentDeadOrUnconscious() && !Target.AgentJustDied() ? null : visualizationItemFactory.CreateBarkVisualizationItem(Target, mTextReference, mChance);
        }
    }
}
