/*
 * Exposes the progress, error and completion of a WWW request. Each property reads the request on
 * every access, so it follows the live download.
 */
using RENSAREN.UnityCommons.Interfaces.Utilities;
using UnityEngine;

namespace RENSAREN.UnityCommons.Utilities
{
    public class RemoteFileLoaderProgress : IRemoteFileLoaderProgress, ILoadingProgress
    {
        private readonly WWW mWww;

        public RemoteFileLoaderProgress(WWW www)
        {
            this.mWww = www;
        }

        public float Progress
        {
            get { return mWww.progress; }
        }

        public string Error
        {
            get { return mWww.error; }
        }

        public bool HasFinished
        {
            get { return mWww.isDone; }
        }
    }
}
