/*
 * Keeps an ordered list of entity groups and an index to the group whose turn it is, and cycles
 * through the list in rounds. Temporary groups are inserted right after the current group and
 * tracked in a dictionary, so each one gets its turn and is then removed. ProceedToNextGroup
 * advances the index and reports when it wraps back to index 0. RemoveGroup shifts the index so
 * the intended group stays current. Subclasses fill Groups and decide which members can act.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Logging;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing
{
    public abstract class AGroupSequence : IGroupSequence
    {
        private readonly Dictionary<IEntityGroup, TemporaryGroup> mTemporaryGroups = new Dictionary<IEntityGroup, TemporaryGroup>();
        protected List<IEntityGroup> Groups;
        private int CurrentGroupIdx = -1;

        public AGroupSequence()
        {
            Groups = new List<IEntityGroup>();
            CurrentGroupIdx = 0;
        }

        public void SetGroup(int id)
        {
            CurrentGroupIdx = Groups.FindIndex(g => g.ID == id);
            if (CurrentGroupIdx == -1)
            {
                Logger.Default.Error($"{nameof(AGroupSequence)}.{nameof(SetGroup)}(id: {id}): Unkown group");
            }
        }

        public bool ProceedToNextGroup()
        {
            // return true if new round started

            bool isNewRound = false;

            // A temporary group that is current and done is removed instead of advancing the
            // index. RemoveGroup then steps back to the group it interrupted, or leaves the index
            // on the group that followed it. Example: with [A, T, B] at T, where T interrupted A,
            // the index goes from 1 to 0 and A is current again.
            if (mTemporaryGroups.TryGetValue(Groups[CurrentGroupIdx], out var tempGroup))
            {
                if (tempGroup.IsDone)
                {
                    RemoveGroup(tempGroup.Group);
                }
            }
            else
            {
                CurrentGroupIdx++;
            }

            if (CurrentGroupIdx >= Groups.Count)
            {
                CurrentGroupIdx = 0;
                isNewRound = true;
            }

            // Landing on a temporary group marks it done, so the next advance removes it. A group
            // added without activation therefore gets exactly one turn.
            if (mTemporaryGroups.ContainsKey(Groups[CurrentGroupIdx]))
            {
                mTemporaryGroups[Groups[CurrentGroupIdx]].IsDone = true;
            }

            return isNewRound;
        }

        public IEntityGroup CurrentGroup => Groups.ElementAt(CurrentGroupIdx);

        public void AddGroup(IEntityGroup group, bool setAsActiveGroup = true)
        {
            if (mTemporaryGroups.ContainsKey(group))
            {
                Logger.Debug.Warning($"The group {group.ID} was already added as a temporary group!");
                return;
            }
            // The group goes right after the current one. If it is activated, it becomes current
            // at once and already counts as done.
            Groups.Insert(CurrentGroupIdx + 1, group);
            mTemporaryGroups.Add(group, new TemporaryGroup { Group = group, IsDone = setAsActiveGroup, InterruptedPreviousGroup = setAsActiveGroup});
            if (setAsActiveGroup)
            {
                CurrentGroupIdx = Groups.IndexOf(group);
            }
        }

        public void RemoveGroup(IEntityGroup group)
        {
            if (group == null)
            {
                return;
            }

            int removedIdx = Groups.IndexOf(group);
            Groups.Remove(group);

            if (mTemporaryGroups.TryGetValue(group, out var temporaryGroup))
            {
                if(temporaryGroup.InterruptedPreviousGroup)
                {
                    CurrentGroupIdx--;
                }
                mTemporaryGroups.Remove(group);
            }
            else if (removedIdx != -1 && removedIdx < CurrentGroupIdx)
            {
                CurrentGroupIdx--;
            }
            else if (removedIdx == CurrentGroupIdx && CurrentGroupIdx >= Groups.Count)
            {
                CurrentGroupIdx = 0;
            }
        }

        public abstract IEnumerable<Entity> GetActiviatableMembers(IEntityGroup group);
    }
}
