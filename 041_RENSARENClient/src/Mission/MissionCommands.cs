/*
 * Routes a mission's skill activations to the gameworld communication target while enforcing a
 * queue of expected commands. Every public ActivateSkill overload funnels into a private
 * ActivateSkill(int, ...). That method refuses while an action is pending, asks the target
 * evaluator whether the skill succeeds, and then calls ActivateActiveSkill. ActivateActiveSkill
 * checks the command against the head of the expected queue, advances that queue and the queue of
 * sequences, records the command and sends it with a fresh seed package. IsActionPending is set by
 * each sent command and cleared only through ConfirmEndOfAction. Snapshots keep sequence ids and
 * the remaining command count so both queues can be rebuilt.
 */
using TriggerActivity = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing.Verification;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using Dalvevio.GameLogic.Framework;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Time;

namespace RENSAREN.Client.Mission
{
    public class MissionCommands : IMissionCommands, IExpectedCommandSequenceController, IGameworldSystem, ISnapshotable<ExpectedCommandSequenceControllerSnapshot>
    {
        /// <summary>
        /// Default source entity for several overloads; it is also told through SkillActivated
        /// whenever an activation passes evaluation.
        /// </summary>
        private readonly IUpdatableActiveEntity mActiveEntity;
        /// <summary>
        /// Flat queue of the commands of all added sequences, in the order added. Its Counter is
        /// sent with each activation and compared in OnActivateSkill.
        /// </summary>
        private readonly CommandQueue mExpectedCommands = new CommandQueue();
        /// <summary>
        /// Sequences whose commands are still in mExpectedCommands, oldest first; the head is the
        /// sequence currently being worked through.
        /// </summary>
        private readonly Queue<ExpectedCommandSequence> mCurrentSequences = new Queue<ExpectedCommandSequence>();
        private readonly IGameworldCommunicationTarget mGameworldCommunicationTarget;
        private readonly IGameworldInstance mGameworldInstance;

        private readonly IStaticData mStaticData;
        private readonly ITargetEvaluator mTargetEvaluator;
        private readonly VerificationContext mVerificationContext;

        /// <summary>
        /// Shared result returned whenever an activation is refused because the previous action has
        /// not been confirmed yet; only SkillWasSuccessful is set.
        /// </summary>
        private static readonly ActivityEvaluationResult sActivityFailedDueToPendingAction = new ActivityEvaluationResult
        {
            SkillWasSuccessful = false
        };

        /// <summary>
        /// Constructor.
        /// </summary>
        public MissionCommands(IUpdatableActiveEntity activeEntity,
            IGameworldCommunicationTarget gameworldCommunicationTarget,
            IGameworldInstance gameworldInstance,
            ITargetEvaluator targetEvaluator)
        {
            mStaticData = gameworldInstance.StaticData;
            mActiveEntity = activeEntity;
            mGameworldCommunicationTarget = gameworldCommunicationTarget;
            // Registers the callback through which the communication target reports an
            // expected-command counter; see OnActivateSkill.
            mGameworldCommunicationTarget.OnActivateSkill = OnActivateSkill;
            mGameworldInstance = gameworldInstance;
            mTargetEvaluator = targetEvaluator;
            // Built once from static data and reused for every command verification.
            mVerificationContext = new VerificationContext(mStaticData);
        }

        #region IMissionCommands Implementation

        /// <summary>
        /// True from the moment a command is sent until ConfirmEndOfAction. While it is true, the
        /// ActivateSkill overloads and ActivateSkills return the failure result, and EndTurn does
        /// nothing.
        /// </summary>
        public bool IsActionPending { get; private set; }

        /// <summary>
        /// Optional; when set, it receives each command with its seed package before the command is
        /// sent.
        /// </summary>
        public ICommandRecorder CommandRecorder { get; set; }

        public void ConfirmEndOfAction()
        {
            IsActionPending = false;
        }

        /// <summary>
        /// Activates the given skill and sets the active entity as the source entity.
        /// </summary>
        public ActivityEvaluationResult ActivateSkill(Activity skill, IntVector2D targetPosition,
            Entity targetEntity,
            Entity executingEntity, int targetAreaId = 0, ITriggerActivityContext activityContext = null)
        {
            // A null context is replaced by NullTriggerActivityContext.Instance so the later steps
            // always get a context.
            return ActivateSkill(skill, activityContext ?? NullTriggerActivityContext.Instance, mActiveEntity.VisualEntity.Entity, targetPosition, targetEntity, executingEntity, targetAreaId);
        }

        /// <summary>
        /// Activates the given skill and sets the active entity as the source entity.
        /// </summary>
        public ActivityEvaluationResult ActivateSkill(int activityId, ITriggerActivityContext activityContext)
        {
            var source = mActiveEntity.VisualEntity.Entity;
            // Fires with no target position (InvalidVector), no target entity and area 0, using
            // the active entity as both source and executing entity.
            return ActivateSkill(mStaticData.Globals.Activities[(ulong)activityId],
                activityContext,
                source,
                IntVector2D.InvalidVector, null, source, 0);
        }

        /// <summary>
        /// Appends every command of the sequence to the flat queue, then the sequence itself. Two
        /// sequences added one after the other yield their commands back to back in that order.
        /// </summary>
        public void AddExpectedCommandSequence(ExpectedCommandSequence expectedCommands)
        {
            foreach (var command in expectedCommands)
            {
                mExpectedCommands.Enqueue(command);
            }

            mCurrentSequences.Enqueue(expectedCommands);
        }

        public ActivityEvaluationResult ActivateSkill(int skillId, Entity sourceEntity, IntVector2D targetPosition,
            Entity targetEntity, Entity executingEntity, int targetAreaId = 0,
            ITriggerActivityContext activityContext = null)
        {
            return ActivateSkill(skillId, activityContext ?? NullTriggerActivityContext.Instance, sourceEntity, targetPosition, targetEntity, executingEntity, targetAreaId);
        }

        public ActivityEvaluationResult ActivateSkill(Activity skill, Entity sourceEntity, IntVector2D targetPosition,
            Entity targetEntity, Entity executingEntity, int targetAreaId = 0,
            ITriggerActivityContext activityContext = null)
        {
            return ActivateSkill(skill, activityContext ?? NullTriggerActivityContext.Instance, sourceEntity, targetPosition, targetEntity, executingEntity, targetAreaId);
        }

        public ActivityEvaluationResult ActivateSkill(SkillDefinition skill, ITriggerActivityContext activityContext, IntVector2D targetPosition, Entity targetEntity, Entity executingEntity, int targetAreaId = 0)
        {
            return ActivateSkill(skill.Activity, activityContext, mActiveEntity.VisualEntity.Entity, targetPosition, targetEntity, executingEntity, targetAreaId);
        }

        public void EndTurn(int endTurnActivity)
        {
            EndTurn(endTurnActivity, mActiveEntity.Entity);
        }

        /// <summary>
        /// Returns silently when an action is pending or no entity is given. The entity is both
        /// source and target, and its own grid position is the target position. It calls
        /// ActivateActiveSkill directly, so the target evaluator is not consulted and
        /// SkillActivated is not called.
        /// </summary>
        public void EndTurn(int endTurnActivity, Entity entity)
        {
            if (IsActionPending || entity == null)
                return;

            var entityPosition = entity.GetAgentGridPosition();
            ActivateActiveSkill(endTurnActivity, NullTriggerActivityContext.Instance, entity, entityPosition, entity, null, 0);
        }

        #endregion

        /// <summary>
        /// With no expected commands, anything passes; otherwise only the head command decides, so
        /// commands must arrive in queue order.
        /// </summary>
        private bool Verify(CommandVerificationContext context)
        {
            return mExpectedCommands.Count <= 0 || mExpectedCommands.Peek().Verify(context);
        }

        private void ActivateActiveSkill(int activityId, ITriggerActivityContext triggerActivityContext,
            Entity sourceEntity, IntVector2D targetPosition, Entity targetEntity, Entity executingEntity, int targetAreaId)
        {
            // Listed activities skip verification and consume no expected command.
            var ignoreCommandVerification = sIgnoreCommandVerification.Contains(activityId);
            ExpectedCommand expectedCommandExecuted = null;
            if (!ignoreCommandVerification)
            {
                var verified = Verify(new CommandVerificationContext(activityId, triggerActivityContext, sourceEntity, targetPosition, targetEntity, executingEntity, targetAreaId, mVerificationContext));

                // A rejected command runs the wrong-command event and is not sent; IsActionPending
                // is left unchanged.
                if (!verified)
                {
                    ExecuteWrongCommandGoalomatEvent();
                    return;
                }

                if (mExpectedCommands.Count > 0)
                {
                    expectedCommandExecuted = mExpectedCommands.Dequeue();
                    var remainingCount = mExpectedCommands.Count;
                    // Example: sequences A (3 commands) and B (2) give 5 queued commands. After
                    // the first dequeue, 4 remain, which is more than B's 2, so A stays. After the
                    // third dequeue, 2 remain, so A is removed. With a single sequence, it is
                    // removed once the queue is empty.
                    if (mCurrentSequences.Count > 1)
                    {
                        var remainingCommandsInUpcomingSequences = mCurrentSequences
                            .Skip(1)
                            .Sum(s => s.Commands.Count);

                        if (remainingCount <= remainingCommandsInUpcomingSequences)
                        {
                            mCurrentSequences.Dequeue();
                        }
                    }
                    else if (mExpectedCommands.Count == 0)
                    {
                        mCurrentSequences.Dequeue();
                    }
                }
            }

            // From here on, the public entry points refuse further activations until
            // ConfirmEndOfAction is called.
            IsActionPending = true;

            // One seed package is drawn from the current time provider and shared by the
            // recording, the sent command and the executed-command event.
            SeedPackage seedPackage = XORShiftRandomNumberGenerator.CreateFromTimeProvider(ATimeProvider.Current).CurrentSeeds;

            CommandRecorder?.Record(activityId, triggerActivityContext, sourceEntity, targetPosition,
                targetEntity,
                executingEntity, targetAreaId, seedPackage);

            // Sends only the source entity's id and the X and Y of the position. The counter
            // passed already reflects this command's dequeue.
            mGameworldCommunicationTarget.ActivateActiveSkill(activityId, triggerActivityContext,
                sourceEntity.Id,
                targetPosition.X, targetPosition.Y, targetEntity, executingEntity, targetAreaId, seedPackage, mExpectedCommands.Counter);

            // The executed-command event is sent after the command itself.
            if (expectedCommandExecuted != null)
            {
                ExecuteCommandExecutedGoalomatEvent(expectedCommandExecuted, seedPackage);
            }
        }

        /// <summary>
        /// Dequeues expected commands until the queue's counter reaches the reported value. A
        /// reported value at or below the current counter removes nothing.
        /// </summary>
        private void OnActivateSkill(int expectedCommandCounter)
        {
            while (mExpectedCommands.Counter < expectedCommandCounter)
            {
                mExpectedCommands.Dequeue();
            }
        }

        /// <summary>
        /// Sends only when the command names a script item for its executed event. The item is sent
        /// as a trigger-script activity from the environment entity at position 0,0.
        /// </summary>
        private void ExecuteCommandExecutedGoalomatEvent(ExpectedCommand executedCommand, SeedPackage seed)
        {
            if (!string.IsNullOrEmpty(executedCommand?.GoalomatEventCommandExecuted))
            {
                mGameworldCommunicationTarget.ActivateActiveSkill(GameLogicIDs.TriggerActivities.ExecuteTriggerScriptItem,
                    new SerializableActivityContext { { TriggerActivity.ContextEntries.TriggerScriptItemId, executedCommand.GoalomatEventCommandExecuted } },
                    mGameworldInstance.EnvironmentEntity.Id, 0, 0, null, null, 0, seed, mExpectedCommands.Counter);
            }
        }

        /// <summary>
        /// The wrong-command script item of the head command runs locally through
        /// ActivitySystem.RunActivity rather than being sent. The run is wrapped in a
        /// VisualizationUnitPublisher that is disposed afterwards. The head command stays queued,
        /// so the same command is expected again.
        /// </summary>
        private void ExecuteWrongCommandGoalomatEvent()
        {
            if (mExpectedCommands.Count > 0 && !string.IsNullOrEmpty(mExpectedCommands.Peek().GoalomatEventWrongCommand))
            {
                using (new VisualizationUnitPublisher(mGameworldInstance))
                {
                    mGameworldInstance.ActivitySystem.RunActivity(GameLogicIDs.TriggerActivities.ExecuteTriggerScriptItem,
                        new SerializableActivityContext { { TriggerActivity.ContextEntries.TriggerScriptItemId, mExpectedCommands.Peek().GoalomatEventWrongCommand } },
                        mGameworldInstance.EnvironmentEntity, IntVector2D.Zero, null, null, 0);
                }
            }
        }

        /// <summary>
        /// The order is: pending check, evaluation, SkillActivated, then send. A failed evaluation
        /// returns its own result without touching the queues or the pending flag. A successful
        /// evaluation result is returned even if ActivateActiveSkill then rejects the command
        /// against the expected queue.
        /// </summary>
        private ActivityEvaluationResult ActivateSkill(int skillId, ITriggerActivityContext activityContext, Entity sourceEntity, IntVector2D targetPosition,
            Entity targetEntity, Entity executingEntity, int targetAreaId)
        {
            if (IsActionPending)
            {
                return sActivityFailedDueToPendingAction;
            }

            var evaluationResult = mTargetEvaluator.GetResult(skillId, activityContext, sourceEntity, targetPosition, targetEntity, executingEntity, targetAreaId);
            if (!evaluationResult.SkillWasSuccessful)
            {
                return evaluationResult;
            }

            if (mActiveEntity != null)
            {
                mActiveEntity.SkillActivated();
            }

            ActivateActiveSkill(skillId, activityContext, sourceEntity, targetPosition, targetEntity, executingEntity, targetAreaId);

            return evaluationResult;
        }

        private ActivityEvaluationResult ActivateSkill(Activity skill, ITriggerActivityContext activityContext, Entity sourceEntity, IntVector2D targetPosition,
            Entity targetEntity, Entity executingEntity, int targetAreaId)
        {
            return ActivateSkill(skill.Id, activityContext, sourceEntity, targetPosition, targetEntity,
                executingEntity, targetAreaId);
        }

        /// <summary>
        /// Works in two passes. First every skill is evaluated, and the first failure returns its
        /// result with nothing sent. Only when all pass is SkillActivated called once and each
        /// skill sent in list order; the last evaluation result is returned. An empty list returns
        /// null. The pending flag set by the first send is not rechecked, so all skills go out.
        /// </summary>
        public ActivityEvaluationResult ActivateSkills(List<SkillParameter> skills)
        {
            if (IsActionPending)
            {
                return sActivityFailedDueToPendingAction;
            }

            ActivityEvaluationResult lastSuccessfulResult = null;
            foreach (var skillParameters in skills)
            {
                var evaluationResult = mTargetEvaluator.GetResult(skillParameters.Skill, skillParameters.ActivityContext, skillParameters.SourceEntity, skillParameters.TargetPosition,
                    skillParameters.TargetEntity, skillParameters.ExecutingEntity, skillParameters.TargetAreaId);

                if (!evaluationResult.SkillWasSuccessful)
                {
                    return evaluationResult;
                }

                lastSuccessfulResult = evaluationResult;
            }

            if (mActiveEntity != null)
            {
                mActiveEntity.SkillActivated();
            }

            foreach (var skillParameters in skills)
            {
                ActivateActiveSkill(skillParameters.Skill.Id, skillParameters.ActivityContext,
                    skillParameters.SourceEntity, skillParameters.TargetPosition,
                    skillParameters.TargetEntity, skillParameters.ExecutingEntity, skillParameters.TargetAreaId);
            }

            return lastSuccessfulResult;
        }

        /// <summary>
        /// Stores only the sequence ids and the number of remaining commands; the position inside
        /// the sequences follows from that count.
        /// </summary>
        public ExpectedCommandSequenceControllerSnapshot GetSnapshot()
        {
            return new ExpectedCommandSequenceControllerSnapshot
            {
                CommandSequences = mCurrentSequences.Select(s => s.Id).ToList(),
                RemainingCommands = mExpectedCommands.Count
            };
        }

        /// <summary>
        /// Re-adds the sequences by id from static data, then trims commands from the front until
        /// the count matches. Example: A (3) and B (2) with RemainingCommands 2 queues 5 commands
        /// and dequeues 3. Existing queue contents are not cleared first. On an unknown id it logs
        /// and stops, keeping the sequences already added.
        /// </summary>
        public void ApplySnapshot(ExpectedCommandSequenceControllerSnapshot snapshot)
        {
            ExpectedCommandSequence sequence = default(ExpectedCommandSequence);

            foreach (var id in snapshot.CommandSequences)
            {
                if (!mStaticData.GameData.CommandSequences.TryGet(id, out sequence))
                {
                    Logger.Default.Error($"{GetType().Name}.{nameof(ApplySnapshot)}(): Couldn't find command sequence '{GameLogicIDs.GetShortPropertyName(id)}'");

                    return;
                }

                AddExpectedCommandSequence(sequence);
            }

            while (mExpectedCommands.Count > snapshot.RemainingCommands)
            {
                mExpectedCommands.Dequeue();
            }
        }

        /// <summary>
        /// Activities exempt from verification and from consuming expected commands.
        /// </summary>
        private static readonly HashSet<int> sIgnoreCommandVerification = new HashSet<int>
        {
            GameLogicIDs.Activities.ChangeEntityControllComponentPlayerId,
            GameLogicIDs.Activities.OpenOptionsMenu,
            GameLogicIDs.Activities.CloseOptionsMenu
        };
    }
}
