/*
 * Reports that an agent stepped onto a tile and triggered its status effect. It carries the
 * stepping agent's id and the nested feedback of what the activation did.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    public class ActivateTileEffectFeedback : ATileEffectFeedback
    {
        /// <summary>
        /// These are public mutable fields, unlike the read-only base properties, so any holder can
        /// overwrite them after construction.
        /// </summary>
        public IEffectFeedback EffectFeedback;

        public int SteppingAgentID;
        public ActivateTileEffectFeedback(int statusEffectId, IntVector2D position,string tutorialId ,int steppingAgentID, IEffectFeedback effectFeedback)
            : base(statusEffectId, position, tutorialId)
        {
            SteppingAgentID = steppingAgentID;
            EffectFeedback = effectFeedback;
        }
        public override void AcceptBattleStateVisistor(IFeedbackVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
