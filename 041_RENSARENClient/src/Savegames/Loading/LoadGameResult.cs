namespace RENSAREN.Client.Savegames.Loading
{
    using System.Collections.Generic;
    using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

    /// <summary>
    /// Contains information from the loaded savegame, that isn't directly applied while loading.
    /// </summary>
    public class LoadGameResult : ISavegameSnapshotStorage
    {
        /// <summary>
        /// Snapshots of all types share one list; each is typed only when it is retrieved.
        /// </summary>
        private readonly List<object> mLoadedSnapshots = new List<object>();

        /// <summary>
        /// The map that was loaded from the savegame.
        /// </summary>
        public string MapToLoad { get; set; }

        /// <summary>
        /// The file name of the savegame that was loaded.
        /// </summary>
        public string Filename { get; set; }

        /// <inheritdoc />
        public void Add<T>(T snapshot) where T : class
        {
            mLoadedSnapshots.Add(snapshot);
        }

        /// <inheritdoc />
        public List<T> RetrieveAndDelete<T>() where T : class
        {
            var result = new List<T>();
            for (int i = 0; i < mLoadedSnapshots.Count; i++)
            {
                var snapshot = mLoadedSnapshots[i] as T;
                if (snapshot != null)
                {
                    result.Add(snapshot);
                    mLoadedSnapshots.RemoveAt(i);
                    // Steps back after the removal so the element that moved into slot i is
                    // checked too.
                    i--;
                }
            }

            return result;
        }

        /// <inheritdoc />
        public bool Contains<T>() where T : class
        {
            return mLoadedSnapshots.Exists(o => o is T);
        }
    }
}
