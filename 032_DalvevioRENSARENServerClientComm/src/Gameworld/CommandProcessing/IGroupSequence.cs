/*
 * Keeps entity groups with one current group. AddGroup can make a new group current,
 * ProceedToNextGroup advances and answers with a bool, and SetGroup picks a group by its id.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing
{
    public interface IGroupSequence
    {
        IEntityGroup CurrentGroup { get; }

        bool ProceedToNextGroup();

        void AddGroup(IEntityGroup group, bool setAsActiveGroup);

        void RemoveGroup(IEntityGroup group);

        IEnumerable<Entity> GetActiviatableMembers(IEntityGroup group);

        void SetGroup(int id);
    }
}
