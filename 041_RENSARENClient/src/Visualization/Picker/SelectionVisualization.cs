/*
 * Decides which selection overlay is visible in each phase of a turn by reacting to mission
 * messages and switching five visualizations on or off. The constructor subscribes one handler per
 * message type on the static mission messaging hub. Dispose unsubscribes those same handlers and
 * then disposes each visualization. Each handler first turns off the overlays that do not belong
 * to the new phase, then starts the one that does. Phases that show nothing turn all five off.
 */
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.Mission;

namespace RENSAREN.Client.Visualization.Picker;

public class SelectionVisualization : Interfaces.Visualization.Picker.ISelectionVisualization
{
    private readonly IAttackRangeVisualization mAttackRangeVisualization;
    private readonly Interfaces.Visualization.Picker.IMovementRangeVisualization mMovementRangeVisualization;
    private readonly IAreaOfEffectVisualization mAreaOfEffectVisualization;
    private readonly ISpawnVisualization mSpawnVisualization;
    private readonly IOpponentVisualization mOpponentVisualization;

    public SelectionVisualization(
        IAttackRangeVisualization attackRangeVisualization,
        Interfaces.Visualization.Picker.IMovementRangeVisualization movementRangeVisualization,
        IAreaOfEffectVisualization areaOfEffectVisualization, 
        ISpawnVisualization spawnVisualization,
        IOpponentVisualization opponentVisualization)
    {
        mAttackRangeVisualization = attackRangeVisualization;
        mMovementRangeVisualization = movementRangeVisualization;
        mAreaOfEffectVisualization = areaOfEffectVisualization;
        mSpawnVisualization = spawnVisualization;
        mOpponentVisualization = opponentVisualization;

        // Registering in the constructor makes the handlers live as soon as the object exists;
        // each one here has a matching Unregister in Dispose.
        MissionInstance.Messaging.Register<EnterStandardSkillMessage>(OnEnterStandardSkill);
        MissionInstance.Messaging.Register<EnterStandardSkillNoAgentMessage>(OnEnterStandardSkillNoAgent);
        MissionInstance.Messaging.Register<EnterAreaOfEffectSkillMessage>(OnEnterAreaOfEffectSkill);
        MissionInstance.Messaging.Register<OpponentActionInProgressMessage>(OnDisableSelection);
        MissionInstance.Messaging.Register<WaitingForOpponentMessage>(OnWaitingForOpponent);
        MissionInstance.Messaging.Register<MovementInProgressMessage>(OnMovementInProgress);
        MissionInstance.Messaging.Register<SkillInProgressMessage>(OnSkillInProgress);
        MissionInstance.Messaging.Register<EnterSpawnInfoSelectionMessage>(OnEnterSpawnInfoSelection);
        MissionInstance.Messaging.Register<SpawnCandidateSelectedMessage>(OnSpawnCandidateSelected);
        MissionInstance.Messaging.Register<LeaveSpawnInfoSelectionMessage>(OnLeaveSpawnInfoSelection);
    }

    public void Dispose()
    {
        MissionInstance.Messaging.Unregister<EnterStandardSkillMessage>(OnEnterStandardSkill);
        MissionInstance.Messaging.Unregister<EnterStandardSkillNoAgentMessage>(OnEnterStandardSkillNoAgent);
        MissionInstance.Messaging.Unregister<EnterAreaOfEffectSkillMessage>(OnEnterAreaOfEffectSkill);
        MissionInstance.Messaging.Unregister<OpponentActionInProgressMessage>(OnDisableSelection);
        MissionInstance.Messaging.Unregister<WaitingForOpponentMessage>(OnWaitingForOpponent);
        MissionInstance.Messaging.Unregister<MovementInProgressMessage>(OnMovementInProgress);
        MissionInstance.Messaging.Unregister<SkillInProgressMessage>(OnSkillInProgress);
        MissionInstance.Messaging.Unregister<EnterSpawnInfoSelectionMessage>(OnEnterSpawnInfoSelection);
        MissionInstance.Messaging.Unregister<SpawnCandidateSelectedMessage>(OnSpawnCandidateSelected);
        MissionInstance.Messaging.Unregister<LeaveSpawnInfoSelectionMessage>(OnLeaveSpawnInfoSelection);

        // This instance disposes the five visualizations passed to it, so it owns them from
        // construction on.
        mAttackRangeVisualization.Dispose();
        mMovementRangeVisualization.Dispose();
        mAreaOfEffectVisualization.Dispose();
        mSpawnVisualization.Dispose();
        mOpponentVisualization.Dispose();
    }

    /// <summary>
    /// While the opponent acts, only the opponent overlay stays on.
    /// </summary>
    private void OnWaitingForOpponent(WaitingForOpponentMessage message)
    {
        mAttackRangeVisualization.TurnOff();
        mAreaOfEffectVisualization.TurnOff();
        mSpawnVisualization.TurnOff();
        mMovementRangeVisualization.TurnOff();

        // The opponent overlay is turned off before the message's entity is shown, so the previous
        // opponent's display does not remain.
        mOpponentVisualization.TurnOff();
        mOpponentVisualization.VisualizeOpponent(message.Entity);
    }

    private void OnEnterStandardSkill(EnterStandardSkillMessage message)
    {
        mAreaOfEffectVisualization.TurnOff();
        mSpawnVisualization.TurnOff();

        mMovementRangeVisualization.TurnOff();
        mOpponentVisualization.TurnOff();

        // All five overlays are off before the null check, so a message without an active entity
        // leaves the board empty.
        mAttackRangeVisualization.TurnOff();

        if (message.ActiveEntity == null) return;

        // Targets come from the entity's default skill, and the entity's movement range is drawn
        // alongside them.
        mAttackRangeVisualization.VisualizeAvailableTargets(message.ActiveEntity, message.ActiveEntity.DefaultSkill);
        mMovementRangeVisualization.VisualizeReachableCells(message.ActiveEntity);
    }

    private void OnEnterStandardSkillNoAgent(EnterStandardSkillNoAgentMessage noAgentMessage)
    {
        mOpponentVisualization.TurnOff();
        mMovementRangeVisualization.TurnOff();

        // Targets here come from the skill named in the message rather than a default skill; the
        // movement range is not shown.
        mAttackRangeVisualization.VisualizeAvailableTargets(noAgentMessage.ActiveEntity, noAgentMessage.Skill);
        mAreaOfEffectVisualization.TurnOff();
        mSpawnVisualization.TurnOff();
    }

    private void OnEnterAreaOfEffectSkill(EnterAreaOfEffectSkillMessage message)
    {
        mOpponentVisualization.TurnOff();
        mMovementRangeVisualization.TurnOff();
        mAttackRangeVisualization.TurnOff();
        mSpawnVisualization.TurnOff();

        // The message's entity, skill and anchor are passed on unchanged, and the other four
        // overlays are already off.
        mAreaOfEffectVisualization.VisualizeAreaOfEffect(message.ActiveEntity, message.Skill, message.Anchor);
    }

    /// <summary>
    /// An opponent's action hides every overlay, the same all-off state the movement and skill
    /// progress handlers below produce.
    /// </summary>
    private void OnDisableSelection(OpponentActionInProgressMessage inProgressMessage)
    {
        mOpponentVisualization.TurnOff();
        mAttackRangeVisualization.TurnOff();
        mMovementRangeVisualization.TurnOff();
        mAreaOfEffectVisualization.TurnOff();
        mSpawnVisualization.TurnOff();
    }

    private void OnMovementInProgress(MovementInProgressMessage message)
    {
        mOpponentVisualization.TurnOff();
        mAttackRangeVisualization.TurnOff();
        mMovementRangeVisualization.TurnOff();
        mAreaOfEffectVisualization.TurnOff();
        mSpawnVisualization.TurnOff();
    }

    private void OnSkillInProgress(SkillInProgressMessage message)
    {
        mOpponentVisualization.TurnOff();
        mAttackRangeVisualization.TurnOff();
        mMovementRangeVisualization.TurnOff();
        mAreaOfEffectVisualization.TurnOff();
        mSpawnVisualization.TurnOff();
    }

    /// <summary>
    /// The spawn overlay is left on and given the spawn position range of the selected candidate;
    /// the other four overlays are turned off.
    /// </summary>
    private void OnEnterSpawnInfoSelection(EnterSpawnInfoSelectionMessage message)
    {
        mOpponentVisualization.TurnOff();
        mAttackRangeVisualization.TurnOff();
        mMovementRangeVisualization.TurnOff();
        mAreaOfEffectVisualization.TurnOff();

        mSpawnVisualization.Visualize(message.SelectedCandidate.SpawnPositionRange);
    }

    /// <summary>
    /// Picking another candidate redraws the spawn overlay with that candidate's range while the
    /// rest stay off.
    /// </summary>
    private void OnSpawnCandidateSelected(SpawnCandidateSelectedMessage message)
    {
        mOpponentVisualization.TurnOff();
        mMovementRangeVisualization.TurnOff();
        mAttackRangeVisualization.TurnOff();
        mAreaOfEffectVisualization.TurnOff();

        mSpawnVisualization.Visualize(message.SpawnCandidateInfo.SpawnPositionRange);
    }

    /// <summary>
    /// Leaving spawn selection ends in the same all-off state as the progress handlers.
    /// </summary>
    private void OnLeaveSpawnInfoSelection(LeaveSpawnInfoSelectionMessage message)
    {
        mOpponentVisualization.TurnOff();
        mAttackRangeVisualization.TurnOff();
        mMovementRangeVisualization.TurnOff();
        mAreaOfEffectVisualization.TurnOff();
        mSpawnVisualization.TurnOff();
    }
}
