using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Dialogue
{
	/// <summary>
	/// The functions a dialogue's Lua code can call, registered for one gameworld instance and
	/// unregistered again on Dispose.
	/// </summary>
	public interface IDialogueLuaFunctions : IDisposable
	{
	}
}
