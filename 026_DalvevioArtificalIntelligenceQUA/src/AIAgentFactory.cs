using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;
using Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using RENSAREN.Core.Compatibility.Coverage;

namespace Dalvevio.ArtificalIntelligence.QUATAZA {
	/// <summary>
	/// Factory class for creating AI agents.
	/// </summary>
	[IgnoreForCoverage]
	public class AIAgentFactory : IAIAgentFactory {
		/// <summary>
		/// One planner instance is built per factory and handed to every agent it creates, so
		/// planner state is shared across all of those agents.
		/// </summary>
		private readonly AgentActionPlanner mAgentActionPlanner;
		private readonly IAISkillActionFactory mAISkillActionFactory;
		private readonly IGameworldInstance mGameworld;
		private readonly IRandomNumberGenerator mRandomNumberGenerator;
		/// <summary>
		/// Creates a new AI agent factory.
		/// </summary>
		/// <param name="gameworld">The gameworld instance.</param>
		/// <param name="randomNumberGenerator">Random number generator.</param>
		/// <param name="communicationTarget">Communication target.</param>

		public AIAgentFactory(IGameworldInstance gameworld, IRandomNumberGenerator randomNumberGenerator, IGameworldCommunicationTarget communicationTarget) {
			mGameworld = gameworld;
			mRandomNumberGenerator = randomNumberGenerator;
			// The skill-action factory is built once from the gameworld's activity dry runner and
			// the shared random source; gameworld must be non-null here or construction throws.
			mAISkillActionFactory = new AISkillActionFactory(communicationTarget, gameworld.ActivityDryRunner, randomNumberGenerator);
			mAgentActionPlanner = new AgentActionPlanner();
		}
		/// <summary>
		/// AI skill action factory.
		/// </summary>
		public IAISkillActionFactory AISkillActionFactory {
			get { return mAISkillActionFactory; }
		}
		/// <summary>
		/// Destroys an AI agent.
		/// </summary>
		/// <param name="aiAgent">AI agent instance to destroy.</param>
		public void DestroyAgent(IAIAgent aiAgent) {
			// Disposal is the only teardown done here; the agent passed in must be non-null.
			aiAgent.Dispose();
		}
		/// <summary>
		/// Creates a new AI agent instance.
		/// </summary>
		/// <param name="entity">Entity instance to create agent on.</param>
		/// <returns>A new AI agent instance.</returns>
		public IAIAgent CreateAgent(Entity entity) {
			// Every agent receives the same gameworld, planner, skill-action factory and random
			// source held by this factory.
			return new AIAgent(entity, mGameworld, mAgentActionPlanner, mAISkillActionFactory, mRandomNumberGenerator);
		}
	}
}
