/*
 * Stores savegame snapshots by type under a file name, and retrieves them.
 */
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Savegames
{
	public interface ISavegameSnapshotStorage
	{
		string Filename { get; set; }
		void Add<T>(T snapshot) where T : class;
		/// <summary>
		/// Retrieving also deletes, so a second call for the same T does not return the same
		/// snapshots again.
		/// </summary>
		List<T> RetrieveAndDelete<T>() where T : class;
		bool Contains<T>() where T : class;
	}
}
