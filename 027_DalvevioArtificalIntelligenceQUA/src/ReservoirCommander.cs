/*
 * Guard commander for the reservoir that turns a team alarm into a poison event and tracks
 * contamination through game-world status values and loudspeaker dialogs. Agents in Special-tagged
 * squads skip the base handling. They are alarmed, sent along the poison-event patrol route in the
 * Basic role, and have their noise and visual reactions deactivated. Raising the alarm plays the
 * alarm dialog, triggers the poison spawn script and sets status value 1. The subscribed
 * ContaminationComplete and ContaminerKilled events advance the runtime contamination level and
 * the status values. Dialogs are skipped when no loudspeaker entity was found at init.
 */
using System;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders;
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Goals;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.ArtificalIntelligence.QUATAZA.Roles;
using RENSAREN.Core.Compatibility.Logging;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders
{
    public sealed class ReservoirCommander : GuardBaseCommander
    {
        private const string DIALOG_ALARM_RAISED = "01-07_Reservoir/Custom/AlarmRaised";
        private const string DIALOG_CONTAMINATION_LEVEL_1 = "01-07_Reservoir/Custom/ContaminationLevel1";
        private const string DIALOG_CONTAMINATION_LEVEL_2 = "01-07_Reservoir/Custom/ContaminationLevel2";
        private const string DIALOG_CONTAMINATION_LEVEL_3 = "01-07_Reservoir/Custom/ContaminationLevel3";
        private const string DIALOG_CONTAMINATION_LEVEL_4 = "01-07_Reservoir/Custom/ContaminationLevel4";
        /// <summary>
        /// Upper bound for the contamination level. Levels above it no longer update status value
        /// 2, and at or above it no further poisoner is spawned.
        /// </summary>
        private const int CONTAMINATION_LEVELS = 4;
        /// <summary>
        /// Status id that ContaminerKilled reads and writes directly rather than through
        /// GameworldStatusValues.
        /// </summary>
        private const int STATUS_VALUE_4 = 524296;
        private readonly ReservoirCommanderRuntimeDataComponent mRuntimeData;
        /// <summary>
        /// Set in InitLoadedOrNewGame. It stays null when no entity has the loudspeaker name, and
        /// each use checks for that.
        /// </summary>
        private Entity mLoudSpeaker;
        private readonly IGameworldInstance mGameWorldInstance;

        public ReservoirCommander(IAITeam aiTeam, IGameworldInstance gameworldInstance,IRandomNumberGenerator randomNumberGenerator) : base(aiTeam, gameworldInstance, randomNumberGenerator)
        {
            mRuntimeData = GetRuntimeData<ReservoirCommanderRuntimeDataComponent>();
            mGameWorldInstance = gameworldInstance;
            mMinimumAttackerCount = 4;
            // Handlers are tied to these event names as strings, so a publisher must use exactly
            // the same names.
            SubscribeTo("ContaminationComplete", ContaminationComplete);
            SubscribeTo("ContaminerKilled", ContaminerKilled);
        }

        public override void OnAgentAdded(IAIAgent aiAgent)
        {
            // Special squad agents return early, so base.OnAgentAdded never runs for them.
            if (aiAgent.AISquad.Tags.Contains(Tags.SquadTags.Special))
            {
                aiAgent.SetAlarmedState();

                var route = GetPatrolRouteByID("PatrolRoute_PoisonEvent");
                PatrolGoal.AddPatrolGoal(aiAgent, route);
                aiAgent.SetRole(AIAgentRoles.Basic);
                // Switches off noise and visual reactions so these agents keep patrolling the
                // poison-event route instead of reacting to noises or sightings.
                GameworldInstance.MetaSystemsContext.EntitySystem.DeactivateComponents<NoiseReactionComponent>(aiAgent.Entity); 
                GameworldInstance.MetaSystemsContext.EntitySystem.DeactivateComponents<VisualReactionComponent>(aiAgent.Entity);
                return;
            }
            base.OnAgentAdded(aiAgent);
        }

        protected override void OnSetTeamToAlarmedState(IAIAgent reportingAgent = null)
        {
            // The base alarm handling runs before the poison event starts.
            base.OnSetTeamToAlarmedState(reportingAgent);
            StartPoisonEvent();
        }

        public override void InitLoadedOrNewGame()
        {
            base.InitLoadedOrNewGame();

            // The loop overwrites mLoudSpeaker on each match, so if several entities share the
            // name, the last one enumerated is used.
            foreach (var kvp in mGameWorldInstance.MetaSystemsContext.EntitySystem.GetEntitiesAndComponent<NameComponent>().Where(
                    (pair) => pair.Value.Name == "Characters.Loudspeaker.Name"))
            {
                mLoudSpeaker = kvp.Key;
            }

            // A missing loudspeaker is only logged. Play continues without dialogs.
            if (mLoudSpeaker == null)
                Logger.Debug.Error("Loudspeaker entity wasn't found");
        }

        private void StartPoisonEvent()
        {
            if (mLoudSpeaker != null)
            {
                this.TriggerDialogActivity(mLoudSpeaker, DIALOG_ALARM_RAISED);
            }

            // The poison spawn script and the status value are set whether or not a loudspeaker
            // exists.
            this.TriggerGoalomatActivity("Event:PoisonSpawn");
            SetGameworldStatusValue(GameLogicIDs.GameworldStatusValues.StatusValue_1, 1);
        }

        private void ContaminationComplete()
        {
            // The level is raised before the checks, so the first completion gives level 1.
            // Example: a fifth completion gives level 5, which leaves status value 2 at 4 and
            // plays no dialog.
            mRuntimeData.ContaminationLevel++;
            if (mRuntimeData.ContaminationLevel >= 0 && mRuntimeData.ContaminationLevel <= CONTAMINATION_LEVELS)
            {
                SetGameworldStatusValue(GameLogicIDs.GameworldStatusValues.StatusValue_2, mRuntimeData.ContaminationLevel);
            }

            // This if has no braces and guards the whole switch.
            if(mLoudSpeaker != null)
            switch (mRuntimeData.ContaminationLevel)
            {
                case 1:
                    this.TriggerDialogActivity(mLoudSpeaker, DIALOG_CONTAMINATION_LEVEL_1);
                    break;
                case 2:
                    this.TriggerDialogActivity(mLoudSpeaker, DIALOG_CONTAMINATION_LEVEL_2);
                    break;
                case 3:
                    this.TriggerDialogActivity(mLoudSpeaker, DIALOG_CONTAMINATION_LEVEL_3);
                    break;
                case 4:
                    this.TriggerDialogActivity(mLoudSpeaker, DIALOG_CONTAMINATION_LEVEL_4);
                    break;
            }
        }

        private void ContaminerKilled()
        {
            // The current value is only incremented in the first branch. In every other branch it
            // is replaced by 2.
            var value = GetGameworldStatusValue(STATUS_VALUE_4);
            if (IsPhysicalCommanderAlive())
            {
                // Example: commander alive, level 2, value 0 → a poisoner spawns and value becomes
                // 1. At level 4, or with the commander dead, value is set to 2 and nothing spawns.
                if (mRuntimeData.ContaminationLevel < CONTAMINATION_LEVELS)
                {
                    this.TriggerGoalomatActivity("Event:SpawnPoisoner");
                    value = value + 1;
                }
                else
                {
                    value = 2;
                }
            }
            else
            {
                value = 2;
            }
            SetGameworldStatusValue(STATUS_VALUE_4, value);
        }
    }
}
