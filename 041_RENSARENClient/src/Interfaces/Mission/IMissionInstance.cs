/*
 * A running mission that takes player commands: spawning agents, moving them along paths, firing
 * skills aimed at an agent, a position or an area, skipping actions and ending turns. It reports
 * start and shutdown requests through events, acts as an update dispatcher, holds a settable
 * visualization world, and accepts extra disposables through RegisterDisposable.
 */
using System;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Client.Interfaces.Visualization;
using IDisposable = System.IDisposable;

namespace RENSAREN.Client.Interfaces.Mission
{
    public interface IMissionInstance : IUpdateDispatcher, IDisposable
    {
        void SpawnAgent(int agentTemplateID, IntVector2D position, ulong agentSkinId);
        void FollowPath(int agentId, IntVector2D position);
        void ActivateAgentTargetedActiveSkill(int skillId, int agentId, int targetAgentId);
        void ActivatePositionTargetedActiveSkill(int skillId, int agentId, IntVector2D targetPosition);
        void ActivateAreaActiveSkill(int skillId, int agentId, IntVector2D targetPosition);
        void SendMissionReady();
        void SkipAction(int agentId);
        IVisualizationManager World { get; set; }
        event EventHandler OnShutdownRequest;
        event EventHandler OnMissionStarted;
        void StopMission();
        /// <summary>
        /// The flag tells whether the turn timer, not the player, ended the turn.
        /// </summary>
        void EndTurn(bool forcedEndTurnByTurnTimer);
        void SendTurnTime(ulong ownPlayerId, float currentTime);
        void RegisterDisposable(IDisposable disposable);
    }
}
