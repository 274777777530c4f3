/*
 * Collects the parts of one GOAP action (its name, role pool, state-value effects, action tags,
 * preconditions, trigger-context entries, static cost and fallback) and assembles them into an
 * AIAgentActionDefinition in Build. Each With method changes builder state and returns the same
 * builder, so calls can be chained. Assessments are set up through the nested
 * ActivityAssessmentAdapterBuilder returned by BeginAssessments, which receives this builder when
 * it is constructed. Build throws unless WithAssessmentAdapter has stored an adapter before it is
 * called, so that step must come first.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP
{
	using System.Collections.Generic;
	using System.Linq;
	using Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments;
	using Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.Adapter;
	using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic;
	using Dalvevio.ArtificalIntelligence.QUATAZA.Roles;
	using Dalvevio.Core.Compatibility.Functional;
	using Dalvevio.RENSAREN.ServerClientCommons.ArtificialIntelligence;
	using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
	using global::RENSAREN.Core.Compatibility.Logging;

	/// <summary>
	/// Precondition lists come from the base class AnAIGoalValueBuilder. This class fills them and
	/// converts them into goal values only in Build.
	/// </summary>
	public class AIAgentActionDefinitionBuilder : AnAIGoalValueBuilder
	{
		/// <summary>
		/// Created once in the constructor with this builder, so every BeginAssessments call works
		/// on the same nested builder.
		/// </summary>
		private readonly ActivityAssessmentAdapterBuilder mActivityAssessmentAdapterBuilder;
		private readonly List<AIAgentStateValueEffect> mEffects;
		/// <summary>
		/// Maps each tag to true (With) or false (Without). Tags never mentioned have no entry at
		/// all, and when a tag is set both ways the last call wins.
		/// </summary>
		private readonly Dictionary<AgentActionTag, bool> mTags;
		/// <summary>
		/// Filled by the WithTriggerContextEntry overloads with either fixed values or functions of
		/// the agent, then handed to the definition in Build.
		/// </summary>
		private readonly AIDynamicTriggerActivityContext mActivityContext = new AIDynamicTriggerActivityContext();
		/// <summary>
		/// Stays null until WithAssessmentAdapter is called, and Build refuses to run while it is
		/// null.
		/// </summary>
		private AnActivityAssessmentAdapter mActivityAssessmentAdapter;
		private List<AIAgentRole> mAIAgentRoles;
		/// <summary>
		/// Left at 0 when WithStaticCost is never called.
		/// </summary>
		private int mCost;
		private AIAgentActionDefinition mFallbackActionDefinition;
		private string mName;

		public AIAgentActionDefinitionBuilder()
		{
			// The placeholder name keeps the error and exception messages in Build readable for
			// actions that never had WithName called.
			this.mName = "[UNNAMED ACTION DEFINITION]";
			this.mEffects = new List<AIAgentStateValueEffect>();
			this.mTags = new Dictionary<AgentActionTag, bool>();
			this.mActivityAssessmentAdapterBuilder = new ActivityAssessmentAdapterBuilder(this);
			this.mAIAgentRoles = new List<AIAgentRole>();
		}
		

		public AIAgentActionDefinitionBuilder WithName(string name)
		{
			this.mName = name;
			return this;
		}

		/// <summary>
		/// Adds all available roles to the Liste of Roles, that can call this Action.
		/// Usefull when Action only depends on Context-array.
		/// </summary>
		public AIAgentActionDefinitionBuilder WithRolePoolAll()
		{
			// Replaces the whole role list, so roles added before this call are discarded.
			this.mAIAgentRoles = AIAgentRoles.All();
			return this;
		}

		/// <summary>
		/// Adds all available roles to the Liste of Roles, that can call this Action.
		/// Usefull when Action only depends on Context-array, and the exception is passed.
		/// </summary>
		public AIAgentActionDefinitionBuilder WithRolePoolAllExcept(params AIAgentRole[] rolesToExclude)
		{
			// Also replaces the list rather than adding to it. Any role found in rolesToExclude is
			// filtered out, and an empty exclusion array gives every role.
			this.mAIAgentRoles =
				AIAgentRoles.All().Where(a => !rolesToExclude.Contains(a)).ToList();
			return this;
		}

		public AIAgentActionDefinitionBuilder WithRolePool(AIAgentRole aiAgentRole)
		{
			// Adds a role only if it is not already present, so repeated calls do not create
			// duplicates.
			if (!this.mAIAgentRoles.Contains(aiAgentRole)) {
				this.mAIAgentRoles.Add(aiAgentRole);
			}
			return this;
		}

		public AIAgentActionDefinitionBuilder WithRolePools(params AIAgentRole[] aiAgentRoles)
		{
			// Goes through WithRolePool for each role, so the same duplicate check applies here.
			aiAgentRoles.Apply(a =>
				this.WithRolePool(a)
			);
			return this;
		}
		
		
		public AIAgentActionDefinitionBuilder WithEffect(AIAgentStateValueEffect effect)
		{
			// Effects are kept in the order they are added, and nothing stops the same state value
			// from receiving several effects.
			this.mEffects.Add(effect);
			return this;
		}
		
		/// <summary>
		/// ModifyByValue and ModifyByFactor create a new calculation object that holds the given
		/// number, whereas the Identity, One, MinusOne and Zero variants below reuse shared
		/// Instance objects.
		/// </summary>
		public AIAgentActionDefinitionBuilder WithEffectModifyByValue(AIAgentStateValueDefinition definition, float value)
		{
			AIAgentStateValueEffect effect = new AIAgentStateValueEffect
			{
				AIAgentStateValueDefinition = definition,
				AIAgentStateValueCalculation = new AgentStateValueCalculations.AIAgentStateValueModifyByValueCalculation(value)
			};
			this.mEffects.Add(effect);
			return this;
		}

		public AIAgentActionDefinitionBuilder WithEffectModifyByFactor(AIAgentStateValueDefinition definition, float factor)
		{
			AIAgentStateValueEffect effect = new AIAgentStateValueEffect
			{
				AIAgentStateValueDefinition = definition,
				AIAgentStateValueCalculation = new AgentStateValueCalculations.AIAgentStateValueModifyByFactorCalculation(factor)
			};
			this.mEffects.Add(effect);
			return this;
		}
		
		public AIAgentActionDefinitionBuilder WithEffectIdentity(AIAgentStateValueDefinition definition)
		{
			AIAgentStateValueEffect effect = new AIAgentStateValueEffect
			{
				AIAgentStateValueDefinition = definition,
				AIAgentStateValueCalculation = AgentStateValueCalculations.AIAgentStateValueIdentityCalculation.Instance
			};
			this.mEffects.Add(effect);
			return this;
		}
		
		public AIAgentActionDefinitionBuilder WithEffectSetToOne(AIAgentStateValueDefinition definition)
		{
			AIAgentStateValueEffect effect = new AIAgentStateValueEffect
			{
				AIAgentStateValueDefinition = definition,
				AIAgentStateValueCalculation = AgentStateValueCalculations.AIAgentStateValueOneCalculation.Instance
			};
			this.mEffects.Add(effect);
			return this;
		}
		
		public AIAgentActionDefinitionBuilder WithEffectSetToMinusOne(AIAgentStateValueDefinition definition)
		{
			AIAgentStateValueEffect effect = new AIAgentStateValueEffect
			{
				AIAgentStateValueDefinition = definition,
				AIAgentStateValueCalculation = AgentStateValueCalculations.AIAgentStateValueMinusOneCalculation.Instance
			};
			this.mEffects.Add(effect);
			return this;
		}
		
		public AIAgentActionDefinitionBuilder WithEffectSetToZero(AIAgentStateValueDefinition definition)
		{
			AIAgentStateValueEffect effect = new AIAgentStateValueEffect
			{
				AIAgentStateValueDefinition = definition,
				AIAgentStateValueCalculation = AgentStateValueCalculations.AIAgentStateValueZeroCalculation.Instance
			};
			this.mEffects.Add(effect);
			return this;
		}

		/// <summary>
		/// Like ModifyByValue, this creates a new calculation per call that carries its float.
		/// </summary>
		public AIAgentActionDefinitionBuilder WithEffectSetToValue(AIAgentStateValueDefinition definition, float value)
		{
			AIAgentStateValueEffect effect = new AIAgentStateValueEffect
			{
				AIAgentStateValueDefinition = definition,
				AIAgentStateValueCalculation = new AgentStateValueCalculations.AIAgentStateValueSetToValueCalculation(value)	
			};
			this.mEffects.Add(effect);
			return this;
		}
		
		public AIAgentActionDefinitionBuilder WithActionTag(AgentActionTag actionTag)
		{
			// Setting through the indexer overwrites an existing entry instead of throwing, so
			// adding a tag twice is harmless.
			this.mTags[actionTag] = true;
			return this;
		}

		public AIAgentActionDefinitionBuilder WithActionTags(params AgentActionTag[] actionTags)
		{
			actionTags.Apply(at => this.mTags[at] = true);
			return this;
		}

		public AIAgentActionDefinitionBuilder WithoutActionTag(AgentActionTag actionTag)
		{
			this.mTags[actionTag] = false;
			return this;
		}

		public AIAgentActionDefinitionBuilder WithoutActionTags(params AgentActionTag[] actionTags)
		{
			actionTags.Apply(at => this.mTags[at] = false);
			return this;
		}

		public AIAgentActionDefinitionBuilder WithPrecondition(AnAIAgentStateValueCondition preCondition, bool ignoreInExecution = false)
		{
			// Writes the flag onto the caller's condition object before storing it. If the same
			// instance is passed to another builder, it keeps whichever flag was set last.
			preCondition.IgnoreInExecution = ignoreInExecution;
			this.PreConditions.Add(preCondition);
			return this;
		}

		public AIAgentActionDefinitionBuilder WithDynamicPrecondition(AnAIAgentStateValueCondition preCondition)
		{
			// Unlike WithPrecondition, this leaves IgnoreInExecution on the condition untouched.
			this.DynamicPreConditions.Add(preCondition);
			return this;
		}

		public AIAgentActionDefinitionBuilder WithStaticCost(int cost)
		{
			this.mCost = cost;
			return this;
		}

		public AIAgentActionDefinitionBuilder WithTriggerContextEntry(ContextEntryFloat entry, float value)
		{
			// The type of the entry chooses between AddNumber and AddString, and the Func
			// overloads store a value that is computed per agent instead of a constant.
			this.mActivityContext.AddNumber(entry, value);
			return this;
		}

		public AIAgentActionDefinitionBuilder WithTriggerContextEntry(ContextEntryFloat entry, System.Func<IAIAgent, float> valueFunc)
		{
			this.mActivityContext.AddNumber(entry, valueFunc);
			return this;
		}

		public AIAgentActionDefinitionBuilder WithTriggerContextEntry(ContextEntryInt entry, int value)
		{
			this.mActivityContext.AddNumber(entry, value);
			return this;
		}

		public AIAgentActionDefinitionBuilder WithTriggerContextEntry(ContextEntryInt entry, System.Func<IAIAgent, int> valueFunc)
		{
			this.mActivityContext.AddNumber(entry, valueFunc);
			return this;
		}

		public AIAgentActionDefinitionBuilder WithTriggerContextEntry(ContextEntryString entry, string value)
		{
			this.mActivityContext.AddString(entry, value);
			return this;
		}

		public AIAgentActionDefinitionBuilder WithTriggerContextEntry(ContextEntryString entry, System.Func<IAIAgent, string> valueFunc)
		{
			this.mActivityContext.AddString(entry, valueFunc);
			return this;
		}

		public AIAgentActionDefinitionBuilder WithFallback(AIAgentActionDefinition agentActionDefinition)
		{
			this.mFallbackActionDefinition = agentActionDefinition;
			return this;
		}
		
		public ActivityAssessmentAdapterBuilder BeginAssessments()
		{
			// Returns the same instance on every call, so assessments added across several calls
			// build up in one place.
			return this.mActivityAssessmentAdapterBuilder;
		}

		/// <summary>
		/// Missing roles and empty assessments are only logged, and the definition is still built.
		/// A missing adapter is the only case that stops the build.
		/// </summary>
		public AIAgentActionDefinition Build()
		{
			if (!mAIAgentRoles.Any()) {
				Logger.Debug.Error($"AIAgentActionDefinitionBuilder.Build(): AIAgentActionDefinition \"{mName}\" has no Roles!");
			}
			if (this.mActivityAssessmentAdapter == null) {
				throw new System.InvalidOperationException($"No ActivityAssessmentAdapter was built for AIAgentActionDefinition \"{mName}\"!");
			}
			if (!this.mActivityAssessmentAdapter.ActivityAssessments.Any()) {
				Logger.Debug.Error($"AIAgentActionDefinitionBuilder.Build(): AIAgentActionDefinition \"{mName}\" has no Assessments!");
			}
			return new AIAgentActionDefinition
			{
				Name = this.mName,
				Effects = this.mEffects,
				AssessmentAdapter = this.mActivityAssessmentAdapter,
				ActivityContext = this.mActivityContext,
				Roles = mAIAgentRoles,
				AgentActionTags = this.mTags,
				PreConditions = this.PreConditions.ConvertAll(a => new AIAgentGoalValue{Condition = a, AgentGoalValueHint = AgentGoalValueHint.NoHint}),
				DynamicPreConditions = this.DynamicPreConditions.ConvertAll(a => new AIAgentGoalValue{Condition = a, AgentGoalValueHint = AgentGoalValueHint.NoHint}),
				StaticCost = this.mCost,
				FallbackAction = this.mFallbackActionDefinition
			};
		}

		/// <summary>
		/// Does not return the builder, so it cannot be chained. A second call replaces the adapter
		/// stored by the first one.
		/// </summary>
		public void WithAssessmentAdapter(AnActivityAssessmentAdapter assessmentAdapter)
		{
			this.mActivityAssessmentAdapter = assessmentAdapter;
		}
	}
}
