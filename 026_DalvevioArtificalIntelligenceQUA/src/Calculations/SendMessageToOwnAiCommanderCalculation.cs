/*
 * Sends text messages to the AI commander of an entity's own team, as the outcome of a shared
 * entity calculation. For an entity with a team component, the calculation builds up to two
 * results: one for its configured Message and one for the commander message string in the trigger
 * activity context. Both results target only that entity's team. Applying a result scans the
 * entities that carry AI agent context data, collects the distinct AI teams whose agents belong to
 * the target teams, and calls each team commander's message handler.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using TriggerActivity = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using FullSerializer;
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Calculations
{
    public class SendMessageToOwnAiCommanderCalculation : ASharedEntityCalculation
    {
        #region Properties

        public String Message { get; set; }

        /// <summary>
        /// Built from a constant on each read, so it is left out of serialization; it names the
        /// context entry that GenerateMultipleCalculationResults may read.
        /// </summary>
        [fsIgnore]
        public override IEnumerable<String> RequiredContextEntries
        {
            get
            {
                return new String[]
                {
                    TriggerActivity.ContextEntries.CommanderMessage
                };
            }
        }

        #endregion

        #region Constructors and Destructors

        /// <inheritdoc />
        [UsedImplicitly]
        public SendMessageToOwnAiCommanderCalculation()
        {
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        protected override IEnumerable<ICalculationResult> GenerateMultipleCalculationResults(ICalculationParameters calculationParameters,
            Entity entity)
        {
            // With no team there is nobody to address, so null is returned rather than an empty
            // sequence.
            if (!entity.TryGetComponent(out TeamComponent teamComponent))
                return null;

            Boolean hasMessage = !String.IsNullOrEmpty(Message);
            Boolean hasContextInterval =
                calculationParameters.SourceWorkspace.TriggerActivityContext.HasString(TriggerActivity.ContextEntries
                    .CommanderMessage);

            // Capacity equals the number of results added below: a set Message plus a context
            // string gives 2, neither gives 0 and an empty list.
            var result = new List<ICalculationResult>((hasMessage ? 1 : 0) + (hasContextInterval ? 1 : 0));

            // A null or empty Message adds no result, so only the context message, if any, is
            // sent.
            if (hasMessage)
            {
                result.Add(new SendMessageToAiCommanderCalculationResult(entity, Message, new Team[] { teamComponent.Team }));
            }

            if (hasContextInterval)
            {
                String message =
                    calculationParameters.SourceWorkspace.TriggerActivityContext.GetString(TriggerActivity.ContextEntries
                        .CommanderMessage);

                result.Add(new SendMessageToAiCommanderCalculationResult(entity, message, new Team[] { teamComponent.Team }));
            }

            return result;
        }
        #endregion
    }
    /// <summary>
    /// Hands the message to the commander of every AI team among the given teams, once per team.
    /// The teams are found through their agents, so a team without agents hears nothing.
    /// </summary>
    public class SendMessageToAiCommanderCalculationResult : ACalculationResult
    {
        private readonly string mMessage;
        private readonly Team[] mTeams;

        public SendMessageToAiCommanderCalculationResult(Entity source, string message, Team[] teams) : base(source)
        {
            mMessage = message;
            mTeams = teams;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            var aiTeams = new List<IAITeam>();
            foreach (var entity in entitySystem.GetEntitiesWithComponent<AIAgentContextDataComponent>())
            {
                TeamComponent teamComponent;
                // Agents with no team component, or on a team outside the targets, are skipped.
                if (!entity.TryGetComponent(out teamComponent) || !mTeams.Contains(teamComponent.Team))
                {
                    continue;
                }
                var aiAgent = entity.GetComponent<AIAgentContextDataComponent>().AIAgentContext?.AIAgent;
                // Agents of the same AI team would add it repeatedly; the Contains check keeps
                // each team once, so its commander gets the message a single time per result.
                if (aiAgent != null && aiAgent.AITeam != null && !aiTeams.Contains(aiAgent.AITeam))
                {
                    aiTeams.Add(aiAgent.AITeam);
                }
            }

            // Commanders are called only after the scan ends, in the order their teams were first
            // found.
            foreach (var aiTeam in aiTeams)
            {
                aiTeam.AITeamCommander.OnMessageReceived(mMessage);
            }
            return LogicStateResult.Continue;
        }
    }
}
