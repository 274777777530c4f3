/*
 * Enumerable set of IPlayerInfo entries that can be added to, counted and looked up by player id.
 */
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
	public interface IPlayerInfoCollection : IEnumerable<IPlayerInfo>
	{
		void Add(IPlayerInfo playerInfo);
		int Count();
		IPlayerInfo this[ulong playerID] { get; }
	}
}
