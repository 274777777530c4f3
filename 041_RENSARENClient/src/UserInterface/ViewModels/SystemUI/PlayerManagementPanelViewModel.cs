/*
 * Drives a panel that lists the members of a multiplayer lobby and assigns player-agent entities,
 * called mercenaries here, to players. Init reads every player-agent entity from the game context,
 * collects its template reference and controlling player ID, then syncs the player groups from the
 * current lobby and the mercenary rows from those lists. Both sync methods reuse existing rows by
 * index, append new ones and trim extras from the end. TogglePlayer and lobby member changes
 * reassign rows. Apply turns each row whose player differs from the entity's current controller
 * into a skill activation sent through the mission commands.
 */
using TriggerActivity = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.Multiplayer;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Mission;
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Promises;

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public class PlayerManagementPanelViewModel : IPlayerManagementPanelViewModel, IMultiplayerLobbyViewModel, IDisposable
    {
        public IObservableVariable<bool> IsEditable
        {
            get
            {
                return mIsEditable;
            }            
        }
        
        public IObservableCollection<IPlayerGroupViewModel> PlayerGroups { get; } = new ObservableCollection<IPlayerGroupViewModel>(new List<IPlayerGroupViewModel>());
        public IObservableCollection<IMercAssignmentGroupViewModel> MercAssignments { get; } = new ObservableCollection<IMercAssignmentGroupViewModel>(new List<IMercAssignmentGroupViewModel>());
               
        /// <summary>
        /// Mercenaries and PlayerIds project the rows in order into a new array on every read, so
        /// index i in both refers to the same row.
        /// </summary>
        private int[] Mercenaries
        {
            get
            {
                return MercAssignments.Select(model => model.MercenaryId.Value).ToArray();
            }
        }
        /// <summary>
        /// Because each read returns a fresh array, changing it, as TogglePlayer does, leaves the
        /// rows untouched until they are reassigned.
        /// </summary>
        public int[] PlayerIds
        {
            get
            {
                return MercAssignments.Select(model => model.PlayerId.Value).ToArray();
            }
        }

        private readonly ObservableBool mIsEditable = new ObservableBool(false);
        private readonly IMultiplayerManager mMultiplayerManager;
        private readonly IStaticData mStaticData;
        private readonly IMissionCommands mMissionCommands;
        private readonly MetaSystemsContext mGameContext;
              
        public IObservableVariable<bool> IsPlayerReady { get; } = new ObservableVariable<bool>(false);
        public IObservableValue<MultiplayerUser> AutoInviteUser { get; } = new ObservableVariable<MultiplayerUser>();

        public PlayerManagementPanelViewModel(IMultiplayerManager multiplayerManager, IStaticData staticData, IMissionCommands missionCommands, MetaSystemsContext gameContext)
        {
            mMultiplayerManager = multiplayerManager;
            mStaticData = staticData;
            mMissionCommands = missionCommands;
            mGameContext = gameContext;
            mMultiplayerManager.LobbyMemberChanged += OnLobbyMemberChanged;
        }

        public void Dispose()
        {
            mMultiplayerManager.LobbyMemberChanged -= OnLobbyMemberChanged;
        }

        public virtual void Init()
        {         
            // Only the host may edit the assignments.
            mIsEditable.Value = mMultiplayerManager.IsHost;
            var playerEntities = mGameContext.EntitySystem.GetEntitiesWithComponent<IsPlayerAgentComponent>();
            var mercenaries = new List<int>();
            var playerIds = new List<int>();
            foreach (var entity in playerEntities)
            {
                // An entity that lacks either component is logged and left out, so it gets no row.
                if (entity.TryGetComponent(out TemplateReferenceComponent templateref) &&
                    entity.TryGetComponent(out ControlComponent control))
                {
                    mercenaries.Add(templateref.Reference);
                    playerIds.Add(control.PlayerId);
                }
                else
                {
                    Core.Compatibility.Logging.Logger.Default.Error($"Couldn't retrieve {nameof(TemplateReferenceComponent)} for {entity}");
                }
            }

            // SyncPlayerGroups reads lobby.Members, so a current lobby must exist when Init runs.
            SyncPlayerGroups(mMultiplayerManager.CurrentLobby);
            SyncMercAssignment(mercenaries.ToArray(), playerIds.ToArray());
        }

        public void TogglePlayer(int playerIndex)
        {
            var localPlayerId = mMultiplayerManager.GetPlayerId(mMultiplayerManager.MultiplayerUser);
            var oldPlayerIds = PlayerIds;
            // The row is flipped between the local player and the other player, with (id % 2) + 1
            // mapping 1 to 2 and 2 to 1. For example, if the local ID is 1, a row on player 1
            // moves to 2 and a row on player 2 moves to 1.
            oldPlayerIds[playerIndex] = oldPlayerIds[playerIndex] == localPlayerId ? (localPlayerId % 2) + 1 : localPlayerId;

            // The rebalancing over player slots 1 and 2 is left to SlotAssignmentHelper: the
            // toggled index goes to ResetAssignment and the new IDs are read back with ToArray.
            var slots = new SlotAssignmentHelper(new[] { 1, 2 }, oldPlayerIds);
            slots.ResetAssignment(playerIndex);

            var newPlayerIds = slots.ToArray();
            for (var i = 0; i < newPlayerIds.Length; i++)
            {
                // Each ID is capped at NumberOfPlayers, so with a value of 1 a row set to player 2
                // is assigned to player 1. ElementAt requires that the helper's array is no longer
                // than the row count.
                MercAssignments.ElementAt(i).AssignToPlayer(Math.Min(newPlayerIds[i], mMultiplayerManager.NumberOfPlayers));
            }
        }

        /// <summary>
        /// Starts or stops the search for a second player. A match found joins the lobby, so the
        /// player groups are synced again as they are when a lobby member changes.
        /// </summary>
        public void Matchmaking(bool enable)
        {
            if (enable)
            {
                // The matchmaking result is not inspected; the groups are resynced from
                // CurrentLobby whatever the outcome.
                mMultiplayerManager.StartMatchmaking().Then((IPromise<MatchmakingResult> result) => { SyncPlayerGroups(mMultiplayerManager.CurrentLobby); });
            }
            else
            {
                mMultiplayerManager.StopMatchmaking();
            }
        }

        private void SyncPlayerGroups(Lobby lobby)
        {
            // The group count is the larger of the member list and the lobby's MemberCount. With 1
            // listed member and MemberCount 2, the second group has no user.
            var members = Math.Max(lobby.Members.Count, lobby.MemberCount);
            for (var i = 0; i < members; i++)
            {
                var member = i < lobby.Members.Count ? lobby.Members[i] : null;
                
                if (i >= PlayerGroups.Count)
                {
                    PlayerGroups.Add(new PlayerGroupViewModel(mMultiplayerManager, this, false, i, member));
                }
                else
                {
                    PlayerGroups.ElementAt(i).User = member;
                }
            }

            // Groups left over from a larger lobby are removed from the end.
            while (PlayerGroups.Count > members)
            {
                PlayerGroups.Remove(PlayerGroups.Last());
            }
        }

        private void SyncMercAssignment(int[] mercenaries, int[] playerIds)
        {
            for (var i = 0; i < mercenaries.Length; i++)
            {
                var merc = mercenaries[i];
                if (i >= MercAssignments.Count)
                {
                    MercAssignments.Add(new MercAssignmentGroupViewModel(mStaticData, mMultiplayerManager, this,
                                                                         i, merc));
                }
                else
                {
                    MercAssignments.ElementAt(i).SetMercenaryId(merc);
                }

                // A row with no matching entry in playerIds gets -1; Init passes lists of equal
                // length.
                MercAssignments.ElementAt(i).AssignToPlayer(i < playerIds.Length ? playerIds[i] : -1);
            }
            // Rows beyond the new mercenary count are removed from the end.
            while (MercAssignments.Count > mercenaries.Length)
            {
                MercAssignments.Remove(MercAssignments.Last());
            }
        }

        public void Apply()
        {
            // The same activity from the static globals is used for every request built below.
            var activity = mStaticData.Globals.Activities[350];

            var skillParameter = new List<SkillParameter>();
            for (var i = 0; i < Mercenaries.Length; i++)
            {
                var templateId = Mercenaries[i];
                // The entity is found by its template reference; if several share one, only the
                // first is used.
                var mercs = mGameContext.EntitySystem.GetEntitiesAndComponent<TemplateReferenceComponent>()
                                        .Where(pair => pair.Value.Reference == templateId);
                if (mercs.Any())
                {
                    var merc = mercs.First().Key;
                    // A request is built only when the entity has a ControlComponent whose player
                    // differs from the row's. For example, an entity controlled by 1 on a row set
                    // to 2 yields one request carrying PlayerId 2, and unchanged rows yield none.
                    if (merc.TryGetComponent(out ControlComponent controlComponent) &&
                        controlComponent.PlayerId != PlayerIds[i])
                    {
                        var context = new SerializableActivityContext();
                        context.AddNumber(TriggerActivity.ContextEntries.PlayerId, PlayerIds[i]);

                        // The entity is at once the executing, source and target entity, with a
                        // zero position and area 0.
                        skillParameter.Add(new SkillParameter
                        {
                            Skill = activity,
                            ExecutingEntity = merc,
                            TargetPosition = Core.Compatibility.Math.IntVector2D.Zero,
                            ActivityContext = context,
                            SourceEntity = merc,
                            TargetAreaId = 0,
                            TargetEntity = merc
                        });
                    }
                }
            }
            // Called even when the list is empty.
            mMissionCommands.ActivateSkills(skillParameter);
        }
        
        private void OnLobbyMemberChanged(Lobby lobby)
        {
            SyncPlayerGroups(lobby);
            // Existing assignments are capped again after a member change, so if NumberOfPlayers
            // drops to 1, rows on player 2 move to player 1.
            var assignments = PlayerIds;
            for (var i = 0; i < assignments.Length; i++)
            {
                MercAssignments.ElementAt(i).AssignToPlayer(Math.Min(assignments[i], mMultiplayerManager.NumberOfPlayers));
            }
        }
    }
}
