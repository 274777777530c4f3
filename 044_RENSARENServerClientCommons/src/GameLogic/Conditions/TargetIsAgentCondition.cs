/*
 * A target condition that passes only when the target composite belongs to a character agent.
 */
using Dalvevio.GameLogic.Framework;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.GameLogic.Conditions
{
	public class TargetIsAgentCondition : ATargetCondition
	{
		public TargetIsAgentCondition()
			: base(917504)
		{
		}

		/// <summary>
		/// Resolves the composite back to its agent through the entity system's indexer, then tests
		/// for CharacterAgentComponent.
		/// </summary>
		protected override bool IsFulfilledBy(IIdentifiableComposite composite, IEntitySystem entitySystem)
		{
			return entitySystem.HasComponent<CharacterAgentComponent>(entitySystem[composite]);
		}
	}
}
