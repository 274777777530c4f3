/*
 * Data-free feedback that only dispatches to the visitor. It is marked obsolete in favour of a
 * visualization hint on damage feedback.
 */
using System;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    [Obsolete("Should be replaced by VisualizationHint in DamageEffectFeedback (QX)")]
    public class CollisionEffectFeedback : AnEffectFeedback
    {

        public override void AcceptBattleStateVisistor(IFeedbackVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
