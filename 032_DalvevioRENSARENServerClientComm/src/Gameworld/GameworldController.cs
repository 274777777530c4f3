/*
 * Fronts a simulation and its gameworld instance for a set of player ids. It forwards agent
 * commands to the simulation, logging any failure, and starts the mission and its first round. It
 * also keeps the list of players still in the mission, which is what enumerating the controller
 * yields. LeaveMission needs SetLeaveMissionCallback to have been called first, and it completes
 * at most once. Dispose disposes only the simulation.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    using System;

    public class GameworldController : IGameworldController, IPlayerVerifications, IDisposable, IActivePlayers, IEnumerable<int>
    {
        /// <summary>
        /// Built once from the gameworld instance and reused as the context when OnDisconnect
        /// triggers are evaluated.
        /// </summary>
        private readonly RuntimeTriggerContext mEnvironmentTriggerContext;
        private readonly List<int> mPlayerIds;
        private readonly ISimulation mSimulation;
        private readonly IGameworldInstance mGameworldInstance;
        private bool mMissionLeft;
        private Action mOnLeaveMission;

        public GameworldController(IGameworldInstance gameworldInstance, ISimulation simulation, IEnumerable<int> playerIds)
        {
            mGameworldInstance = gameworldInstance;
            mSimulation = simulation;
            // ToList copies the ids, so later removals never touch the caller's sequence.
            mPlayerIds = playerIds.ToList();
            mEnvironmentTriggerContext = RuntimeTriggerContext.CreateEnvironmentContext(gameworldInstance);
        }

        #region Implementation of IEnumerable
        public IEnumerator<int> GetEnumerator()
        {
            return mPlayerIds.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

        #region Implementation of IGameworldController

        public void Execute(ICommand agentCommand)
        {
            try
            {
                // Every exception is caught and logged as text, so a caller of Execute never
                // learns that a command failed.
                mSimulation.Execute(agentCommand);
            }
            catch(Exception e)
            {
                Logger.Default.Error(e.ToString());
            }
        }

        public IGameworldInstance Gameworld
        {
            get { return mGameworldInstance; }
        }

        /// <summary>
        /// Example: the players are 1, 2 and 3, and LeaveMission is called with 2. The list becomes
        /// 1 and 3, OnDisconnect triggers are evaluated, the callback runs, and the flag is set.
        /// Ids that are not in the list are ignored by Remove.
        /// </summary>
        public void LeaveMission(int[] playerIds)
        {
            // Once a call has completed, every later call returns at once and changes nothing.
            if(mMissionLeft)
                return;

            foreach (var playerId in playerIds)
            {
                mPlayerIds.Remove(playerId);
            }
            // The trigger evaluation runs inside a VisualizationUnitPublisher scope, which is
            // disposed as soon as the evaluation ends.
            using (new VisualizationUnitPublisher(mGameworldInstance))
            {
                mGameworldInstance.TriggerSystem.Evaluate(TurnPhase.OnDisconnect, mEnvironmentTriggerContext);
            }
            // If no callback was set, this throws after the players were already removed and the
            // triggers evaluated. The flag stays false, so a later call repeats the trigger
            // evaluation.
            if (mOnLeaveMission == null)
                throw new Exception("GameworldController.LeaveMission(): No OnLeaveMission Callback set!");

            mOnLeaveMission();
            // Set only after the callback returns normally, so an exception thrown by the callback
            // leaves the mission marked as not left.
            mMissionLeft = true;
        }

        public void StartMission()
        {
            Logger.Default.Info(string.Format("{0}.{1}(): ", nameof(GameworldController), "StartMission"));
            mSimulation.Start();
        }

        public void StartFirstRound()
        {
            Logger.Default.Info(string.Format("{0}.{1}(): ", nameof(GameworldController), "StartFirstRound"));
            mSimulation.StartFirstRound();
        }

        public void SetLeaveMissionCallback(Action onLeaveMission)
        {
            mOnLeaveMission = onLeaveMission;
        }

        public bool CanPlayerAccessAgent(int playerID, int agentID)
        {
            // Access checks are left entirely to the entity system of the gameworld instance.
            return mGameworldInstance.MetaSystemsContext.EntitySystem.VerifyPlayerAccess(playerID, agentID);
        }
        #endregion

        #region Implementation of IDisposable

        public void Dispose()
        {
            mSimulation.Dispose();
        }

        #endregion
    }
}
