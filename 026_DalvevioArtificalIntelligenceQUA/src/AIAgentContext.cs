using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.RENSAREN.ServerClientCommons.ArtificialIntelligence;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using System;

namespace Dalvevio.ArtificalIntelligence.QUATAZA {
	/// <summary>
	/// Context object used in AI goals for easy access to relevant data without raw dependency injection.
	/// </summary>
	public class AIAgentContext {
		///   <summary>
		///   AI agent instance.
		///   </summary>
		public IAIAgent AIAgent { get; set; }
		///   <summary>
		///   Team info component.
		///   </summary>
		public TeamInfoComponent TeamInfoComponent { get; set; }
		///   <summary>
		///   Status value container.
		///   </summary>
		public StatusValueContainer StatusValueContainer { get; set; }
		///   <summary>
		///   Awareness state component.
		///   </summary>
		public AwarenessStateComponent AwarenessStateComponent { get; set; }
		///   <summary>
		///   Team component.
		///   </summary>
		public TeamComponent TeamComponent { get; set; }
		///   <summary>
		///   Detection component.
		///   </summary>
		public DetectionComponent DetectionComponent { get; set; }
		///   <summary>
		///   AI behaviour configuration component.
		///   </summary>
		public AIBehaviourConfigurationComponent AIBehaviourConfigurationComponent { get; set; }
		///   <summary>
		///   Current selected item component.
		///   </summary>
		public CurrentSelectedItemComponent CurrentSelectedItemComponent { get; set; }
		///   <summary>
		///   Slots component.
		///   </summary>
		public SlotsComponent SlotsComponent { get; set; }
		///   <summary>
		///   Hearing component.
		///   </summary>
		public HearingComponent HearingComponent { get; set; }
		///   <summary>
		///   Position component.
		///   </summary>
		public IPositionComponent PositionComponent { get; set; }
		///   <summary>
		///   Skill loadout component.
		///   </summary>
		public SkillLoadoutComponent SkillLoadoutComponent { get; set; }
		///   <summary>
		///   Stance state component.
		///   </summary>
		public StanceStateComponent StanceStateComponent { get; set; }
		///   <summary>
		///   Consciousness state component.
		///   </summary>
		public ConsciousnessStateComponent ConsciousnessStateComponent { get; set; }
		///   <summary>
		///   Func to get agent goal components.
		///   </summary>
		public Func<AIAgentGoalComponent[]> AIAgentGoalComponents { get; set; }
		///   <summary>
		///   AI context data component.
		///   </summary>
		public AIAgentContextDataComponent AIAgentContextDataComponent { get; set; }
		///   <summary>
		///   AI agent runtime event data component.
		///   </summary>
		public AIAgentRuntimeEventDataComponent AIAgentRuntimeEventDataComponent { get; set; }
		///   <summary>
		///   AI agent turn debug data component.
		///   </summary>
		public AIAgentTurnDebugDataComponent AIAgentTurnDebugDataComponent { get; set; }
		///   <summary>
		///   AI agent guard point data component.
		///   </summary>
		public AIAgentGuardPointDataComponent AIAgentGuardPointDataComponent { get; set; }
		///   <summary>
		///   AI agent patrol route data component.
		///   </summary>
		public AIAgentPatrolRouteDataComponent AIAgentPatrolRouteDataComponent { get; set; }
		///   <summary>
		///   AI agent perception memory data component.
		///   </summary>
		public AIAgentPerceptionMemoryDataComponent AIAgentPerceptionMemoryDataComponent { get; set; }
		///   <summary>
		///   AI agent continuous state value data component.
		///   </summary>
		public AIAgentContinuousStateValueDataComponent AIAgentContinuousStateValueDataComponent { get; set; }
		///   <summary>
		///   Guard point helper.
		///   </summary>
		public GuardPointHelper GuardPointHelper { get; set; }
		///   <summary>
		///   Patrol route helper.
		///   </summary>
		public PatrolRouteHelper PatrolRouteHelper { get; set; }
		///   <summary>
		///   The gameworld instance.
		///   </summary>
		public IGameworldInstance GameworldInstance { get; set; }
	}
}
