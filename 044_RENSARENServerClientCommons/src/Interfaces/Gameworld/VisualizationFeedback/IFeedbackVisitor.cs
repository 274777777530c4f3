/*
 * Visitor over the concrete effect feedback kinds, with one Visit overload per type, such as
 * damage, heal, collision, aether transfer and tile effect feedback. Adding a new feedback type
 * means adding an overload here, which every implementer must then provide.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
	public interface IFeedbackVisitor
	{
        void Visit(ActionEffectFeedback feedback);
        void Visit(AgentMoveEffectFeedback feedback);
		void Visit(AoEEffectFeedback feedback);
		void Visit(ActivateTileEffectFeedback feedback);
		void Visit(AddedTileEffectFeedback feedback);
		void Visit(CollisionEffectFeedback feedback);
        void Visit(ConsumeAetherEffectFeedback feedback);
		void Visit(CoreAetherTransferEffectFeedback feedback);
		void Visit(DamageEffectFeedback feedback);
		void Visit(FallDownEffectFeedback feedback);
		void Visit(HealEffectFeedback feedback);
		void Visit(ReceivedAetherEffectFeedback feedback);
		void Visit(SquashEffectFeedback feedback);
	}
}
