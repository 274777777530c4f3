/*
 * Enumerable player infos that grow through Add and are looked up by numeric player id.
 */
using System.Collections.Generic;

namespace RENSAREN.Client.Interfaces.Mission.Player
{
    public interface IClientPlayerInfoCollection : IEnumerable<IClientPlayerInfo>
    {
        void Add(IClientPlayerInfo playerInfo);
        int Count();
        IClientPlayerInfo this[ulong playerID] { get; }
    }
}
