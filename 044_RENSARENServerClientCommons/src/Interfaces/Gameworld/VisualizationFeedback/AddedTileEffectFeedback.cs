/*
 * Reports a status effect newly placed on a tile. It adds no data to the base class and only
 * routes the visitor to its own Visit overload.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    public class AddedTileEffectFeedback : ATileEffectFeedback
    {
        public AddedTileEffectFeedback(int statusEffectId, IntVector2D position, string tutorialId)
            : base(statusEffectId, position, tutorialId)
        {
        }

        public override void AcceptBattleStateVisistor(IFeedbackVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
