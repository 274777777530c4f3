/*
 * Spawns a group of agents a set number of rounds after its condition is met, and shows preview
 * markers at the spawn points in the meantime. The trigger steps through phases in enum order. On
 * the first consume it places one marker per spawn info and fixes TargetRound. It then waits until
 * the current round reaches that round, and then spawns in its configured turn phase, removing the
 * markers first. CheckActivationConditions decides per phase whether to fire, and InternalConsume
 * moves the phase on. After a spawn it either finishes for good (one-shot) or returns to the
 * placeholder phase, optionally suspending itself.
 */
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using RENSAREN.Core.Compatibility.Guid;
using RENSAREN.Core.Compatibility.Math;
using System;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public class DelayedSpawnTrigger : ATrigger
    {
        private const string PREFAB_PATH = "GUI/Missiongameplay/SpawnPreviewMarker";

        private readonly SpawnManagerTriggerActivityContext mSpawnManagerTriggerActivityContext;
        private readonly ICondition<RuntimeTriggerContext> mTriggerCondition;
        private readonly bool mOneShot;
        private readonly bool mSuspendOnFinished;
        private readonly TurnPhase mSpawnTurnPhase;
        private readonly int mOwnTeam;
        /// <summary>
        /// GUID strings of every marker placed, used by Spawn to destroy each marker again by its
        /// GUID.
        /// </summary>
        private readonly List<string> mCreatedPlaceHolderGuids = new List<string>();

        public int Delay { get; }
        public int TargetRound { get; private set; }
        public DelayedSpawnTriggerPhase Phase { get; private set; }

        public DelayedSpawnTrigger(ISpawnmanagerDefinition spawnmanagerDefinition,
            SpawnManagerTriggerActivityContext spawnManagerTriggerActivityContext, ICondition<RuntimeTriggerContext> triggerCondition) :
            base(spawnmanagerDefinition.Id,
                new TurnPhase[] {spawnmanagerDefinition.TurnPhase, TurnPhase.OnTriggerStateChange},
                false, spawnmanagerDefinition.SuspendedOnStart, false)
        {
            mOwnTeam = spawnmanagerDefinition.Team;
            mSpawnTurnPhase = spawnmanagerDefinition.TurnPhase;
            mSuspendOnFinished = spawnmanagerDefinition.SuspendOnReactivate;
            mOneShot = spawnmanagerDefinition.OneShotTrigger;
            Delay = spawnmanagerDefinition.Delay;
            mSpawnManagerTriggerActivityContext = spawnManagerTriggerActivityContext;
            mTriggerCondition = triggerCondition;
            Phase = DelayedSpawnTriggerPhase.SpawnPlaceholders;
        }

        protected override bool CanTriggerOwnTeamTurn(RuntimeTriggerContext context)
        {
            // The position of the player which triggers the levelloader can be irrelevant, 
            // for instance if this trigger is triggered by an offboard enemy.
            return true;
        }

        protected override void InternalConsume(TriggerParameters triggerParameters)
        {
            // In the own-group start phase, turns of other groups are ignored, so in that phase
            // the sequence only advances on turns of mOwnTeam.
            if (triggerParameters.TurnPhase == TurnPhase.SimulationStartTurnOwnGroup && triggerParameters.CurrentGroup.ID != mOwnTeam)
            {
                return;
            }

            if (Phase == DelayedSpawnTriggerPhase.SpawnPlaceholders)
            {
                SpawnPlaceholders(triggerParameters);
                // Returning here means placing markers and spawning never happen in the same
                // consume, even with a Delay of zero.
                NextPhase();
                return;
            }

            if (Phase == DelayedSpawnTriggerPhase.WaitingForTargetRound)
            {
                // The activation check only lets this phase through once the target round is
                // reached, so the phase advances at once and falls through to the spawn check
                // below.
                NextPhase();
            }

            // If this is not the spawn turn phase, Phase stays Spawn. The activation check then
            // always passes, so the spawn happens at the next consume in the right phase.
            if (Phase == DelayedSpawnTriggerPhase.Spawn && mSpawnTurnPhase == triggerParameters.TurnPhase)
            {
                Spawn(triggerParameters);
                if (mOneShot)
                {
                    Deactivate();
                    Phase = DelayedSpawnTriggerPhase.Finished;
                    return;
                }
                if (mSuspendOnFinished)
                {
                    SuspendOperation();
                }
                Phase = DelayedSpawnTriggerPhase.SpawnPlaceholders;
            }
        }

        private void SpawnPlaceholders(TriggerParameters triggerParameters)
        {
            // Example: markers placed in round 3 with Delay 2 give a TargetRound of 5, and the
            // waiting check passes in round 5 or any later one.
            TargetRound = triggerParameters.CurrentRound + Delay;
            IActivitySystem activitySystem = triggerParameters.GameworldInstance.ActivitySystem;
            foreach (CharacterSpawnInfo info in mSpawnManagerTriggerActivityContext.SpawnGroup.SpawnInfos)
            {
                Guid placeholderGuid = AGuidProvider.Current.NewGuid();
                mCreatedPlaceHolderGuids.Add(placeholderGuid.ToString());

                NullTriggerActivityContext triggerActivityContext = NullTriggerActivityContext.Instance;
                // The GUID ties this marker to its DestroyPlaceholder call in Spawn.
                triggerActivityContext.AddString(GameLogic.TriggerActivity.ContextEntries.GUID, placeholderGuid.ToString());
                triggerActivityContext.AddString(GameLogic.TriggerActivity.ContextEntries.PrefabPath, PREFAB_PATH);
                activitySystem.RunActivity(GameLogicIDs.Activities.SpawnPlaceholder, triggerActivityContext, triggerParameters.GameworldInstance.EnvironmentEntity, info.SpawnPosition.SpawnPoint);
            }
        }

        private void Spawn(TriggerParameters triggerParameters)
        {
            IActivitySystem activitySystem = triggerParameters.GameworldInstance.ActivitySystem;
            foreach (string placeholderGuidAsString in mCreatedPlaceHolderGuids)
            {
                NullTriggerActivityContext triggerActivityContext = NullTriggerActivityContext.Instance;
                triggerActivityContext.AddString(GameLogic.TriggerActivity.ContextEntries.GUID, placeholderGuidAsString);
                activitySystem.RunActivity(GameLogicIDs.Activities.DestroyPlaceholder, triggerActivityContext, triggerParameters.GameworldInstance.EnvironmentEntity, IntVector2D.Zero);
            }

            // The agents themselves come from the spawn manager context and are run at a zero
            // position, not at the marker positions.
            activitySystem.RunActivity(GameLogicIDs.Activities.SpawnAgent, mSpawnManagerTriggerActivityContext, triggerParameters.GameworldInstance.EnvironmentEntity, IntVector2D.Zero);
        }

        /// <summary>
        /// Relies on the enum declaring SpawnPlaceholders, WaitingForTargetRound and Spawn
        /// consecutively in this order.
        /// </summary>
        private void NextPhase() => Phase++;

        public override bool CheckActivationConditions(RuntimeTriggerContext context)
        {
            bool evaluationSuccessful = false;

            // Finished, or any phase not listed, falls through with false, so a finished trigger
            // never fires again.
            switch (Phase)
            {
                case DelayedSpawnTriggerPhase.SpawnPlaceholders:
                    evaluationSuccessful = mTriggerCondition.IsFulfilledBy(context);
                    break;
                case DelayedSpawnTriggerPhase.WaitingForTargetRound:
                    evaluationSuccessful = context.Parameters.CurrentRound >= TargetRound;
                    break;
                case DelayedSpawnTriggerPhase.Spawn:
                    evaluationSuccessful = true;
                    break;
            }

            return evaluationSuccessful;
        }

        public override string ToString()
        {
            return $"{nameof(DelayedSpawnTrigger)}(id: {Id}, delay: {Delay}, phase: {Phase})";
        }
    }
}
