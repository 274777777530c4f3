/*
 * Holds an agent idle for a configured number of turns and records when that wait has run out. The
 * component keeps the countdown, which is saved with savegames, and passes itself to the behavior
 * it creates, so the behavior reads and writes the same object that is saved. OnInit arms the
 * countdown, and each CreateAction call lowers it by one and ends the turn.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph.Pathfinding;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.MetaGameplay.Behavior
{
	public class AIMetaAgentDelayingRebelBehaviorComponent : IAIMetaAgentBehaviorComponent
	{
		[IncludeInSavegame]
		public int TurnDelay { get; set; }

		/// <summary>
		/// A value of -1 marks the countdown as unarmed, and OnInit only arms it while the value is
		/// negative.
		/// </summary>
		[IncludeInSavegame] 
		public int TurnDelayReamining { get; set; } = -1;

		[IncludeInSavegame]
		public bool DelayFinished { get; set; }
	
		[Core.Compatibility.Annotations.ReSharper.UsedImplicitly]
		public AIMetaAgentDelayingRebelBehaviorComponent()
		{
		}

		/// <summary>
		/// Only TurnDelay is copied, so the copy starts unarmed and with DelayFinished false.
		/// </summary>
		public object Instantiate()
		{
			return new AIMetaAgentDelayingRebelBehaviorComponent {TurnDelay = TurnDelay};
		}

		public IAIMetaAgentBehavior GetBehavior()
		{
			return new AIMetaDelayingRebelBehavior(this);
		}
	}

	public class AIMetaDelayingRebelBehavior : AnAIMetaBehavior
	{
		private AIMetaAgentDelayingRebelBehaviorComponent mAIMetaAgentDelayingRebelBehaviorComponent;

		protected override IGraphNodePathingParameters GraphNodePathingParameters { get; } = DefaultGraphNodePathingParameters.Instance;

		public AIMetaDelayingRebelBehavior(AIMetaAgentDelayingRebelBehaviorComponent aiMetaAgentDelayingRebelBehaviorComponent)
		{
			mAIMetaAgentDelayingRebelBehaviorComponent = aiMetaAgentDelayingRebelBehaviorComponent;
		}

		protected override void OnInit()
		{
			// Arms the countdown when it is unarmed. One already running (e.g. loaded from a
			// savegame) keeps its remaining turns.
			if (!mAIMetaAgentDelayingRebelBehaviorComponent.DelayFinished)
			{
				if (mAIMetaAgentDelayingRebelBehaviorComponent.TurnDelayReamining < 0)
					mAIMetaAgentDelayingRebelBehaviorComponent.TurnDelayReamining = mAIMetaAgentDelayingRebelBehaviorComponent.TurnDelay;
			}
		}

		protected override IAISkillAction CreateAction(IPlayerTracking playerTracking)
		{
			// With TurnDelay 2 the remaining count goes 2, 1, 0, -1 over three calls, and the
			// third call sets DelayFinished, so the wait lasts TurnDelay + 1 turns.
			if (!mAIMetaAgentDelayingRebelBehaviorComponent.DelayFinished && mAIMetaAgentDelayingRebelBehaviorComponent.TurnDelayReamining >= 0)
			{
				mAIMetaAgentDelayingRebelBehaviorComponent.TurnDelayReamining--;

				if (mAIMetaAgentDelayingRebelBehaviorComponent.TurnDelayReamining < 0)
				{
					mAIMetaAgentDelayingRebelBehaviorComponent.DelayFinished = true;	
				}
			}

			// Every call ends the turn, so the agent never moves under this behavior.
			return AIMetaSkillActionFactory.CreateMetaEndTurnSkillAction(AIMetaGameplayAgent.Entity);
		}
	}
}
