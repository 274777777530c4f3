using System.Threading;

namespace RENSAREN.ServerClientCommons.Gameworld {
  /// <summary>
  ///   Provides unique <see cref="int" />-IDs.
  /// </summary>
  public class IDGenerator {
    /// <summary>
    /// Interlocked.Increment returns the incremented value, so the first call yields 0, then 1, 2
    /// and so on, each unique across threads.
    /// </summary>
    private int mNextID = -1; // ids start at 0

    /// <summary>
    ///   Gets the next free ID.
    /// </summary>
    /// <returns>The ID.</returns>
    public int GetNextID() {
      return Interlocked.Increment(ref mNextID);
    }
  }
}
