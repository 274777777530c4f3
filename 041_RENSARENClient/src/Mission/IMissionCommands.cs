/*
 * Lets mission code activate skills and end turns, each activation returning an
 * ActivityEvaluationResult. The same object acts as a gameworld system and an
 * expected-command-sequence controller whose state can be snapshotted. A CommandRecorder can be
 * set or replaced through its property.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.Client.Mission
{
    public interface IMissionCommands : IExpectedCommandSequenceController, IGameworldSystem, ISnapshotable<ExpectedCommandSequenceControllerSnapshot>
    {
        bool IsActionPending { get; }
        ICommandRecorder CommandRecorder { get; set; }
        void ConfirmEndOfAction();
        /// <summary>
        /// Activates several skills, each described by a SkillParameter, and returns a single
        /// result for the whole list.
        /// </summary>
        ActivityEvaluationResult ActivateSkills( List<SkillParameter> skills );
        /// <summary>
        /// The overloads differ in how the skill and its source are given; when omitted,
        /// targetAreaId is 0 and activityContext is null.
        /// </summary>
        ActivityEvaluationResult ActivateSkill( Activity skill, IntVector2D targetPosition, Entity targetEntity, Entity executingEntity, int targetAreaId = 0, ITriggerActivityContext activityContext = null );
        ActivityEvaluationResult ActivateSkill( int skillId, Entity sourceEntity, IntVector2D targetPosition, Entity targetEntity, Entity executingEntity, int targetAreaId = 0, ITriggerActivityContext activityContext = null );
        ActivityEvaluationResult ActivateSkill( Activity skill, Entity sourceEntity, IntVector2D targetPosition, Entity targetEntity, Entity executingEntity, int targetAreaId = 0, ITriggerActivityContext activityContext = null );
        /// <summary>
        /// Here the trigger context is required and comes second, and there is no source entity.
        /// </summary>
        ActivityEvaluationResult ActivateSkill( SkillDefinition skill, ITriggerActivityContext activityContext, IntVector2D targetPosition, Entity targetEntity, Entity executingEntity, int targetAreaId = 0 );
        void EndTurn( int endTurnActivity );
        void EndTurn( int endTurnActivity, Entity entity );
        /// <summary>
        /// Activates by id with only a trigger context, without explicit target or executing
        /// entities.
        /// </summary>
        ActivityEvaluationResult ActivateSkill( int activityId, ITriggerActivityContext activityContext );
    }
}
