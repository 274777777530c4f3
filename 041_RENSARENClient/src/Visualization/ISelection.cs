/*
 * Holds the selection state during a mission: the active entity and team, the current target, the
 * hovered and resting-skill entities, the pointer position, and the skill and target modes, with
 * busy and mission-ended flags as observables. Callers drive it through groups of commands for
 * team setup, agent picking, skill choice, interaction, item cycling, skill modes and target
 * cycling. VisualizationManager is the only property with a setter.
 */
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Selection;
using RENSAREN.Client.UIController.BattleUI;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.Client.Visualization
{
    public interface ISelection : IDisposable
    {
        IActiveEntity ActiveEntity { get; }
        ISelectedTarget CurrentTarget { get; }
        ISelectedEntity RestingSkillSelectedEntity { get; }
        ISelectedEntity HoveredEntity { get; }

        IVisualizationManager VisualizationManager { get; set; }

        int ClientPlayerId { get; }
        IActiveTeam ActiveTeam { get; }
        IObservableValue<bool> IsBusy { get; }
        IObservableValue<bool> InputIsBusy { get; }
        IObservableValue<bool> MissionEnded { get; }

        IMissionCommands MissionCommands { get; }

        IStaticData StaticData { get; }

        PointerPosition CurrentPointerPosition { get; }
        IGenericVisualEntity FirstTeamMember { get; }
        Entity FirstOwnedMember { get; }
        IObservableValue<SkillMode> SkillMode { get; }
        IObservableValue<TargetMode> TargetMode { get; }

        ITargets Targets { get; }

        bool HasAnyOfMyControlledEntitiesStandardActionsLeft();

        /// <summary>
        /// The first overload takes team members already split into those that can be activated and
        /// those that cannot, plus whether a turn is starting. The second overload takes only the
        /// group and an ActiveTeamType.
        /// </summary>
        void SetActiveTeam(IEntityGroup entityGroup, IEnumerable<IGenericVisualEntity> activatableTeamMembers,
            IEnumerable<IGenericVisualEntity> nonActivatableTeamMembers, bool isStartTurn);

        void SetActiveTeam(IEntityGroup entityGroup, ActiveTeamType type);

        /// <summary>
        /// Skills can be selected by numeric id, by definition, by tag or by index. Both of these
        /// overloads default executingEntity to null, and the definition overload also defaults
        /// isDefault to false.
        /// </summary>
        void SelectSkill(int skillID, Entity executingEntity = null);
        void SelectSkill(SkillDefinition skill, Entity executingEntity = null, bool isDefault = false);

        /// <summary>
        /// InteractWith is overloaded for a cell, a graph node, a visual entity and, further down,
        /// a plain Entity, so one command name covers each kind of target.
        /// </summary>
        void InteractWith(IntVector2D cellPosition);
        void InteractWith(IGraphNode graphNode);
        void InteractWith(IGenericVisualEntity targetEntity);

        /// <summary>
        /// SelecteNextAgent takes no parameters. The controllable-agent pair below takes an
        /// autoFocusCharacterOnSelect flag that defaults to true.
        /// </summary>
        void SelecteNextAgent();
        void SelectNextControllableAgent(bool autoFocusCharacterOnSelect = true);
        void SelectPreviousControllableAgent(bool autoFocusCharacterOnSelect = true);
        void SelectNextSkill();
        void SelectPreviousSkill();
        void PreviousEquippableItem();
        /// <summary>
        /// Only the forward step returns a bool; PreviousEquippableItem returns nothing.
        /// </summary>
        bool NextEquippableItem();
        void SetStance(int activityId);
        void SelectAgentByEntityId(int id, bool moveCameraToPosition = true);
        void SelectSkillByTag(string tag);
        void SelectSkillByIndex(int skillIndex);
        void EndTurn(int endTurnActivity);

        /// <summary>
        /// OnBusy's activity parameter is optional and defaults to null.
        /// </summary>
        void OnReady();
        void OnBusy(Activity activity = null);
        void Enable();
        void Disable();

        void OnMissionEnd();
        void SelectAgentByIndex(int currentSelectedCharacter);
        void SelectAgentRelativeToMain(int relativeSelected);

        bool IsControlledByMyPlayer(Entity entity);

        /// <summary>
        /// Camera movement defaults to on and the AP-left check defaults to off, so a call with
        /// only an entity moves the camera and skips that check.
        /// </summary>
        void SetActiveEntity(IGenericVisualEntity newActiveEntity, bool moveCameraToPosition = true,
            bool checkIfNewEntityHasAPLeft = false);

        void SetRestingSkillSelectedEntity(IGenericVisualEntity newSelectedEntity);
        void SetHoveredEntity(IGenericVisualEntity entity);
        void SelectDefaultSkill(IntVector2D position, Entity entity);
        bool ShouldActivateOnClick(IVisualEntity visualEntity);
        void CycleMovementMode();
        void CycleSkillConfiguration();
        void MoveCameraToEntity(Entity sourceEntity, Entity targetEntity, CameraMovementType cameraMovementType);
        void SelectDefaultSkill();
        void InteractWith(Entity entity);

        void OnSelectedItemChanged(Entity item);
        Entity GetSelectedItem();

        void SetDecoyItem(Entity item);
        void SetCurrentSkillMode(SkillMode mode);

        void SetTwoWaySkillConfirmation(ITwoWaySkillConfirmation confirmation);
        /// <summary>
        /// The skill-mode commands enter a mode from the active skill, from a skill with a given
        /// target mode, or directly. They leave it by exit, pop or confirm, and
        /// ConfirmSkillModeIfHovered is the conditional form of confirm.
        /// </summary>
        void EnterSkillModeOfActiveSkill();
        void EnterSkillModeWithTargetMode(SkillDefinition skill, Entity executingEntity, TargetMode mode);
        void EnterSkillMode(SkillMode mode);
        void ExitSkillMode();
        void LeaveSideStepping();
        void PopCurrentSkillMode();
        void ConfirmSkillMode();
        void ConfirmSkillModeIfHovered();
        bool CanCurrentSkillModeInteractWithTargets();
        bool CanSkillModeInteractWithTargets(SkillMode skillMode);

        IGenericVisualEntity TryGetFirstSuccessfullTarget(SkillDefinition skill);
        void SelectFirstTargetOfActiveSkill();
        void SetTargetMode(TargetMode mode);
        void SetDefaultTargetMode();
        IGenericVisualEntity GetFirstTarget();
        /// <summary>
        /// SelectNextTarget and SelectPreviousTarget cycle through targets and SetCurrentTarget
        /// sets one directly. SetActiveTargetAndMoveCamera also moves the camera and returns a
        /// bool.
        /// </summary>
        void SelectNextTarget();
        void SelectPreviousTarget();
        void SetCurrentTarget(IGenericVisualEntity newTarget);
        bool SetActiveTargetAndMoveCamera(IGenericVisualEntity visualEntity);
        bool IsPromisingAttackMode();
        void PushCameraSnapshop();
    }
}
