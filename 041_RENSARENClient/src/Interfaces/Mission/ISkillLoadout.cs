/*
 * An indexed, enumerable set of runtime skills where IsEmpty tells whether a slot holds nothing.
 */
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Interfaces.Mission
{
    public interface ISkillLoadout : IEnumerable<RuntimeSkillData>
    {
        RuntimeSkillData this[int index] { get; }
        bool IsEmpty(int index);
    }
}
