/*
 * Describes aether moving from one agent to another, with both ids and both tile positions for the
 * visualization.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    public class CoreAetherTransferEffectFeedback : AnEffectFeedback
    {
        public CoreAetherTransferEffectFeedback(int sourceId, int targetId, IntVector2D sourcePosition, IntVector2D targetPosition)
        {
            this.SourceId = sourceId;
            this.TargetId = targetId;
            this.SourcePosition = sourcePosition;
            this.TargetPosition = targetPosition;
        }

        /// <summary>
        /// Not set by the constructor, so it stays null until a caller assigns it. The ids below
        /// are also publicly settable, while the positions are fixed after construction.
        /// </summary>
        public IEffectFeedback EffectFeedback { get; set; }

        public int SourceId { get; set; }

        public int TargetId { get; set; }

        public IntVector2D SourcePosition { get; private set; }

        public IntVector2D TargetPosition { get; private set; }

        public override void AcceptBattleStateVisistor(IFeedbackVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
