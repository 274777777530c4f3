/*
 * Storage that keeps nothing: Add discards its argument, Contains is always false, and
 * RetrieveAndDelete returns a new empty list, never null.
 */
using System.Collections.Generic;
namespace Dalvevio.RENSAREN.ServerClientCommons.Savegames
{
  public class NullSavegameSnapshotStorage : ISavegameSnapshotStorage
  {
    public string Filename { get; set; }
    #region SavegameSnapshotStorage Interface
    public void Add<T>(T snapshot) where T : class
    {
    }

    public List<T> RetrieveAndDelete<T>() where T : class
    {
      return new List<T>();
    }

    public bool Contains<T>() where T : class
    {
      return false;
    }
    #endregion
  }
}
