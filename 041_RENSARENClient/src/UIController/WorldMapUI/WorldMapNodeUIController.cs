/*
 * Handles a world-map node panel's reaction to player actions. The view model's action-start and
 * action-end events turn the panel's interactivity off and back on. At each action end the turn is
 * ended automatically once the player entity has no whole standard action points left. A
 * single-player turn ends with a mission command; a multiplayer turn ends through the caller's
 * callback. Dispose removes the view-model handlers before the base dispose.
 */
using System;
using RENSAREN.Client.Mission;
using RENSAREN.Client.UIController.StateMachine;
using static RENSAREN.Client.UserInterface.WorldMapUIView;
using RENSAREN.Client.ViewModels;
using Dalvevio.Multiplayer;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace RENSAREN.Client.UIController.WorldMapUI
{
    public class WorldMapNodeUIController : AnUIController
    {
        private readonly IGameworldInstance mGameworldInstance;
        private readonly IMissionCommands mMissionCommands;
        private readonly Entity mPlayerEntity;
        private readonly WorldMapPanelView mWorldMapPanel;
        private IMultiplayerManager mMultiplayerManager;
        private IWorldMapViewModel mWorldMapViewModel;
        readonly System.Action mEndTurnCallback;

        public WorldMapNodeUIController(IGameworldInstance gameworldInstance, IWorldMapViewModel worldMapViewModel, IMissionCommands missionCommands, WorldMapPanelView worldMapPanel, Entity playerEntity, IMultiplayerManager multiplayerManager, System.Action endTurnCallback) : base(worldMapPanel.gameObject)
        {
            mWorldMapViewModel = worldMapViewModel;
            mWorldMapPanel = worldMapPanel;
            mMissionCommands = missionCommands;
            mGameworldInstance = gameworldInstance;
            mWorldMapViewModel.OnActionStartEvent += OnActionStart;
            mWorldMapViewModel.OnActionEndEvent += OnActionEnd;
            mPlayerEntity = playerEntity;
            mMultiplayerManager = multiplayerManager;
            mEndTurnCallback = endTurnCallback;
        }

        protected void OnActionEnd()
        {
            SetInteractable(true);
            CheckForAutomaticEndTurn();
        }

        protected void OnActionStart()
        {
            SetInteractable(false);
        }

        void CheckForAutomaticEndTurn()
        {
            // A missing status value counts as 0, so it also ends the turn.
            var actionPoints = mPlayerEntity.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.StandardActions, 0f);

            // The cast truncates, so 0.7 points becomes 0 and the turn ends; 1.2 becomes 1 and
            // play continues.
            if ((int)actionPoints == 0)
            {
                EndTurn();
            }
        }

        private void EndTurn()
        {
            if (!mMultiplayerManager.IsMultiplayerGame)
            {
                mMissionCommands.EndTurn(GameLogicIDs.Activities.EndTeamTurn, mPlayerEntity);
                return;
            }

            // In multiplayer a null callback means nothing happens.
            mEndTurnCallback?.Invoke();
        }

        public override void Dispose()
        {
            mWorldMapViewModel.OnActionStartEvent -= OnActionStart;
            mWorldMapViewModel.OnActionEndEvent -= OnActionEnd;

            base.Dispose();
        }

        public override void Setup()
        {
            base.Setup();
            // BindingRepository comes from the static import of WorldMapUIView and is initialized
            // on every Setup call.
            BindingRepository.Initialize();
        }
    }
}
