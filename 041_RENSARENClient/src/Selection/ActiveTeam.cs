/*
 * Tracks which entity group is the active team for one player and keeps a sorted list of team
 * entries built from that group's visual members. ActiveTeamChanged is the entry point. It keeps
 * only the supplied members that belong to the group. It then either refreshes the selected flag
 * on the existing entries, or rebuilds the list, sorts it by entity id and raises
 * OnActiveTeamChanged with the previous team's control state. GetNextActivePlayer reads the same
 * list to pick the activatable member with the most remaining action points. Player control means
 * PlayerId appears among the group's human players.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using System;
using System.Collections.Generic;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using RENSAREN.Core.Compatibility.Logging;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Core.Compatibility.Utilities;
using RENSAREN.Client.Mission.State;

namespace RENSAREN.Client.Selection
{
    public class ActiveTeam : IActiveTeam
    {
        /// <summary>
        /// False until the first ActiveTeamChanged assigns a group, and also false when the group's
        /// human players do not include PlayerId.
        /// </summary>
        public bool IsControlledByPlayer { get { return mCurrentEntityGroup != null && mCurrentEntityGroup.HumanPlayers.ContainsAotCompatible(PlayerId); } }
        public bool IsControlledByAI { get { return mCurrentEntityGroup != null ? mCurrentEntityGroup.IsAIControlled : false; } }

        private readonly EntitySystem mEntitySystem;
        private IEntityGroup mCurrentEntityGroup;
        public bool NoActiveTeamAssigned()
        {
            return mCurrentEntityGroup == null;
        }
        public int PlayerId { get; private set; }

        /// <summary>
        /// Rebuilt only when the group or member count changes and kept in ascending entity id
        /// order; TeamEntities hands out this same list instance.
        /// </summary>
        private readonly List<ITeamEntity> mEntityGroupEntities = new List<ITeamEntity>();
        private EventHandler mOnActiveTeamChanged;

        public ActiveTeam(int playerId, EntitySystem entitySystem, ActiveTeamType type)
        {
            TeamType = type;
            PlayerId = playerId;
            mEntitySystem = entitySystem;
        }

        public IEnumerable<ITeamEntity> TeamEntities
        {
            get { return mEntityGroupEntities; }
        }

        public void ActiveTeamChanged(IEntityGroup entityGroup,
            IEnumerable<IGenericVisualEntity> activatableTeamMembers,
            IEnumerable<IGenericVisualEntity> nonActivatableTeamMembers,
            IActiveEntity activeEntity,
            ISelection selection)
        {
            var myActiveTeamMembers = activatableTeamMembers.Where(a => entityGroup.Contains(a.Entity)).ToList();
            var myNonActiveTeamMembers = nonActivatableTeamMembers.Where(a => entityGroup.Contains(a.Entity)).ToList();

            // Group change is detected by reference and membership change only by count, so a swap
            // of members that keeps the same count in the same group takes the update-only path
            // below.
            var changedEntityGroup = mCurrentEntityGroup != entityGroup;
            var listSizeChanged = mEntityGroupEntities.Count != myActiveTeamMembers.Count() + myNonActiveTeamMembers.Count();

            if (!changedEntityGroup && !listSizeChanged)
            {
                // Update-only path: no rebuild and no event; each entry is marked selected only if
                // its entity is the active entity.
                foreach (var teamEntity in mEntityGroupEntities)
                {
                    teamEntity.Update(activeEntity != null && activeEntity.Entity == teamEntity.Entity);
                }
                return;
            }

            // Captured before mCurrentEntityGroup is replaced, because both properties read the
            // current group and would otherwise report the new team.
            var wasControlledByPlayer = IsControlledByPlayer;
            var wasControlledByAI = IsControlledByAI;

            mCurrentEntityGroup = entityGroup;

            mEntityGroupEntities.Clear();

            // Activatable members go in first and may start selected; non-activatable ones are
            // never selected, and the sort afterwards restores id order.
            foreach (var teamMember in myActiveTeamMembers)
            {
                AddTeamEntity(selection, teamMember, activeEntity != null && activeEntity.Entity == teamMember.Entity);
            }
            foreach (var teamMember in myNonActiveTeamMembers)
            {
                AddTeamEntity(selection, teamMember, false);
            }

            SortTeamEntityList();
            InvokeOnActiveTeamChanged(wasControlledByPlayer, wasControlledByAI);
        }

        public ITeamEntity GetNextActivePlayer()
        {
            // Seeds the search with the first activatable entry, so the result is null only if
            // none is activatable.
            var activePlayer = mEntityGroupEntities.FirstOrDefaultAotCompatible(IsEntityActivatable);
            if (activePlayer == null)
            {
                return null;
            }

            foreach (var teamEntity in mEntityGroupEntities.Where(IsEntityActivatable))
            {
                // Only a strictly larger total replaces the candidate, so ties keep the earlier,
                // lower-id entry; totals 3, 5, 5 pick the second entry.
                if (GetRemainingActionPoints(teamEntity) > GetRemainingActionPoints(activePlayer))
                {
                    activePlayer = teamEntity;
                }
            }

            return activePlayer;
        }

        public event EventHandler OnActiveTeamChanged
        {
            add { mOnActiveTeamChanged += value; }
            remove { mOnActiveTeamChanged -= value; }
        }

        public ActiveTeamType TeamType { get; set; }

        private void SortTeamEntityList()
        {
            // Orders ascending by entity id; the comparer never returns 0, so equal ids are
            // treated as out of order.
            mEntityGroupEntities.InsertionSort(((x, y) => x.Entity.Id < y.Entity.Id ? -1 : 1));
        }

        private void AddTeamEntity(ISelection selection, IGenericVisualEntity visualEntity, bool isSelected = false)
        {
            var teamEntity = new TeamEntity(mEntitySystem.GetComponent<ICharacterVisualStateComponent>(visualEntity.Entity), selection, visualEntity.Entity, visualEntity.DisplayName, isSelected);
            mEntityGroupEntities.Add(teamEntity);
        }

        private static int GetRemainingActionPoints(ITeamEntity teamEntity)
        {
            // Both counts are summed; 1 movement plus 2 standard gives 3.
            return (teamEntity.MovementActions.Value) + (teamEntity.StandardActions.Value);
        }

        private static bool IsEntityActivatable(ITeamEntity teamEntity)
        {
            // Excluded if not controlled by this player, dead, out of both standard and movement
            // actions, or carrying WorldMapRebelSquadComponent; one positive action count is
            // enough to stay eligible.
            if (!teamEntity.IsControlledByMyPlayer.Value
                || teamEntity.IsDead.Value
                || (teamEntity.StandardActions.Value <= 0 && teamEntity.MovementActions.Value <= 0)
                || teamEntity.Entity.HasComponent<WorldMapRebelSquadComponent>()) return false;

            return true;
        }

        private void InvokeOnActiveTeamChanged(bool wasControlledByPlayer, bool wasControlledByAI)
        {
            // The event args are only built and the event only raised when someone has subscribed.
            if (mOnActiveTeamChanged != null)
            {
                var eventArgs = new ActiveTeamChangedEventArgs(wasControlledByPlayer, wasControlledByAI);

                mOnActiveTeamChanged(this, eventArgs);
            }
        }
    }

    /// <summary>
    /// Describes the team that was active before the change; both flags are false when no team had
    /// been assigned.
    /// </summary>
    public class ActiveTeamChangedEventArgs : EventArgs
    {
        public bool WasOldTeamControlledByPlayer;
        public bool WasOldTeamControlledByAI;

        public ActiveTeamChangedEventArgs(bool wasOldTeamControlledByPlayer, bool wasOldTeamControlledByAI)
        {
            WasOldTeamControlledByPlayer = wasOldTeamControlledByPlayer;
            WasOldTeamControlledByAI = wasOldTeamControlledByAI;
        }
    }
}
