/*
 * Gathers two independent loads, an asset bundle and a serialized game grid, and calls the
 * subclass success callback only when both are present. Either load failing goes straight to the
 * error callback. The grid bytes are deserialized through an AsynchronousTaskExecutor on the
 * coroutine service, with its last flag set to !mLoadAsynchronously. That executor's completion
 * handler marks the grid done and then rechecks readiness. Subclasses supply Deserialize and both
 * callbacks, and can use IsCallbackInvoked to avoid reporting twice.
 */
using RENSAREN.Client.Utilities;
using RENSAREN.UnityCommons;
using RENSAREN.UnityCommons.Utilities;
using RENSAREN.UnityCommons.Wrapper;

namespace RENSAREN.Client.Mission
{
    public abstract class ALoadingState
    {
        protected readonly ICoroutineService CoroutineService;
        private readonly bool mLoadAsynchronously;

        protected readonly LevelDataDefinition LevelDataDefinition;
        public IAssetBundle AssetBundle;

        private bool mCallbackInvoked;
        private bool mGridSerializationDone;

        protected ALoadingState(LevelDataDefinition levelDataDefinition, ICoroutineService coroutineService, bool loadAsynchronously)
        {
            LevelDataDefinition = levelDataDefinition;
            CoroutineService = coroutineService;
            mLoadAsynchronously = loadAsynchronously;
        }

        public void OnAssetBundleLoaded(LoadResult<IAssetBundle> result)
        {
            if (!result.Succeeded)
            {
                InvokeErrorCallback(result.Error);
                return;
            }

            AssetBundle = result.Value;
            // The grid may still be deserializing, in which case success waits for the grid
            // completion handler to recheck.
            InvokeCallbackIfReady();
        }

        public void OnGameGridLoaded(LoadResult<byte[]> result)
        {
            if (!result.Succeeded)
            {
                InvokeErrorCallback(result.Error);
                return;
            }

            new AsynchronousTaskExecutor(CoroutineService, () => { Deserialize(result); }, () =>
                {
                    mGridSerializationDone = true;
                    InvokeCallbackIfReady();
                }, e =>
                {
                    InvokeErrorCallback(e.ToString());
                }, !mLoadAsynchronously);
        }

        /// <summary>
        /// Either load can finish first, so both paths call this; success needs the bundle set and
        /// the grid flag true.
        /// </summary>
        private void InvokeCallbackIfReady()
        {
            if (AssetBundle != null && mGridSerializationDone)
            {
                InvokeSuccessCallback();
            }
        }

        protected abstract void InvokeErrorCallback(string result);

        protected abstract void InvokeSuccessCallback();

        protected abstract void Deserialize(LoadResult<byte[]> result);


        /// <summary>
        /// Returns false on the first call and true on every later one, setting the flag as a side
        /// effect.
        /// </summary>
        protected bool IsCallbackInvoked()
        {
            if (mCallbackInvoked) return true;
            mCallbackInvoked = true;
            return false;
        }
    }
}
