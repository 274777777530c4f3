/*
 * AIAgentState is a named list of state values with an indexer that reads or updates a value by
 * its definition, and AIAgentStateBuilder assembles one for an agent. The builder keeps one value
 * per definition in a dictionary and starts a new value from the agent's continuous data component
 * when a saved value exists. It can also link a definition to a status value ID, so the state
 * value takes that status's current value. SaveStateValueTo writes a value back into such a
 * component. All lookups use SingleOrDefault, so a list with two values for one definition throws
 * instead of picking one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic;
using Dalvevio.Events;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP
{
    public class AIAgentState
    {
        public List<AIAgentStateValue> AgentStateValues { get; set; } = new List<AIAgentStateValue>();
        public string Name { get; set; }
        
        /// <summary>
        /// Reading a missing definition throws, and writing one throws NotImplementedException, so
        /// the indexer can only update values already in the list.
        /// </summary>
        public float this [AIAgentStateValueDefinition definition]
        {
            get
            {
                if (definition is null)
                {
                    throw new ArgumentNullException();
                }

                AIAgentStateValue aiAgentStateValue = AgentStateValues.SingleOrDefault(a => a.AIAgentStateValueDefinition == definition);
                if (aiAgentStateValue == null)
                {
                    throw new Exception($"AgentStateValue of \"{definition.ToString()}\" not found in this state");
                }
                return aiAgentStateValue.Value;
            }
            set
            {
                if (definition is null)
                {
                    throw new ArgumentNullException();
                }
                
                AIAgentStateValue aiAgentStateValue = AgentStateValues.SingleOrDefault(a => a.AIAgentStateValueDefinition == definition);
                if (aiAgentStateValue == null)
                {
                    throw new NotImplementedException($"{nameof(AIAgentState)}.[{definition}](): Currently StateValues cannot be created this way. -QX");
                }

                aiAgentStateValue.Value = value;
            }
        }

        public bool HasStateValue(AIAgentStateValueDefinition definition)
        {
            // Through GetStateValue this still throws on a null definition or on duplicate
            // entries; only absence yields false.
            return (GetStateValue(definition) != null);
        }
        
        public AIAgentStateValue GetStateValue([NotNull] AIAgentStateValueDefinition definition)
        {
            if (definition is null)
            {
                throw new ArgumentNullException();
            }
            
            return AgentStateValues.SingleOrDefault(a => a.AIAgentStateValueDefinition == definition);
        }

        public void SaveStateValueTo(AIAgentStateValueDefinition agentStateValueDefinition, AIAgentContinuousStateValueDataComponent continuousStateValueDataComponent)
        {
            // Reads through the indexer, so a definition not present in this state throws before
            // anything is saved.
            continuousStateValueDataComponent.SaveStateValue(agentStateValueDefinition, this[agentStateValueDefinition]);
        }
    }

    public class AIAgentStateBuilder
    {
        /// <summary>
        /// Keying by definition means Build yields at most one value per definition, in the
        /// dictionary's enumeration order.
        /// </summary>
        private readonly Dictionary<AIAgentStateValueDefinition, AIAgentStateValue>
            mAIAgentStateValues;

        private readonly AIAgentStateController.StatusValueReferences mStatusReferences;
        private IAIAgent mAIAgent;
        
        internal AIAgentStateBuilder(IAIAgent aiAgent, AIAgentStateController.StatusValueReferences statusReferences)
        {
            mAIAgent = aiAgent;
            mStatusReferences = statusReferences;
            mAIAgentStateValues = new Dictionary<AIAgentStateValueDefinition, AIAgentStateValue>();
        }

        public AIAgentState Build()
        {
            // Every call creates a new list, but the value objects are shared by all states built
            // here, and Name is left unset.
            return new AIAgentState
            {
                AgentStateValues = mAIAgentStateValues.Values.ToList(),
            };
        }

        public AIAgentStateBuilder WithStateValue(AIAgentStateValueDefinition definition, float initialValue)
        {
            if (definition is null)
            {
                throw new ArgumentNullException(nameof(AIAgentStateValueDefinition));
            }

            // A saved value takes precedence only on the first add. Example: with 5 saved,
            // WithStateValue(d, 1) stores 5, and a second WithStateValue(d, 2) stores 2 without
            // consulting saved data.
            if (!mAIAgentStateValues.ContainsKey(definition))
            {
                initialValue =
                    mAIAgent.AIAgentContext.AIAgentContinuousStateValueDataComponent.GetSavedStateValueOrDefault(
                        definition, initialValue);

                mAIAgentStateValues[definition] = new AIAgentStateValue
                {
                    AIAgentStateValueDefinition = definition,
                    Value = initialValue,
                    AIAgent = mAIAgent,
                };
            }
            else
            {
                global::RENSAREN.Core.Compatibility.Logging.Logger.Debug.Warning(
                    $"AgentStateBuilder.WithStateValue(): AgentStateValue for {definition.DebugName} was already added. Overwriting value.");
                mAIAgentStateValues[definition].Value = initialValue;
            }

            return this;
        }

        public AIAgentStateBuilder WithAssociatedStateValue(AIAgentStateValueDefinition definition, int statusValueID,
            float initialValue = 0.0f)
        {
            if (definition is null)
            {
                throw new ArgumentNullException(nameof(AIAgentStateValueDefinition));
            }

            // Runs first so the dictionary entry exists when the value is overwritten from the
            // status below.
            WithStateValue(definition, initialValue);

            // Without status references, the value is still added, with only a warning logged.
            if (mStatusReferences == null)
            {
                global::RENSAREN.Core.Compatibility.Logging.Logger.Debug.Warning(
                    $"AIAgentStateBuilder.WithAssociatedStateValue(): This AIAgentStateBuilder was not created with a reference to a StatusReference object and is therefore unable to associate this AgentStateValue with an AgentStatusValue. The AgentStateValue was added without association.");
            }
            else
            {
                if (mStatusReferences.StatusValues.ContainsKey(definition))
                {
                    global::RENSAREN.Core.Compatibility.Logging.Logger.Debug.Warning(
                        $"AgentStateBuilder.WithAssociatedStateValue(): Association for AgentStateValue[{definition.DebugName}] with StatusValue[{statusValueID}] was already added. Overwriting referenced StatusValueID[{mStatusReferences.StatusValues[definition]} with [{statusValueID}].");
                }

                mStatusReferences.StatusValues[definition] = statusValueID;

                // Update Value
                mAIAgentStateValues[definition].Value = mStatusReferences.GetStatusValue(definition).Value;
            }

            return this;
        }
    }
}
