/*
 * Wraps a Unity AssetBundle so callers receive assets as interface types and hear when it unloads.
 * The constructor gives a wrapper service a table of factories keyed by interface type. GetAsset
 * loads a raw object by name and hands it to that service. Dispose notifies OnDisposed
 * subscribers, then unloads the bundle.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Dalvevio.Core.Unity.Interfaces;
using Object = UnityEngine.Object;

namespace Dalvevio.Core.Unity
{
    public sealed class WrappedAssetBundle : IAssetBundle, IDisposable
    {
        private readonly AssetBundle mAssetBundle;
        private AssetBundleDisposedEvent mAssetBundleDisposedEventDelegate;

        private readonly IAssetWrapperService mAssetWrapperService;

        public WrappedAssetBundle(AssetBundle assetBundle)
        {
            mAssetBundle = assetBundle;

            // Each lambda casts the raw asset to a Unity type and wraps it; the IScene entry casts
            // its input to string instead.
            Dictionary<Type, Func<object, object>> delegatesByType = new Dictionary<Type, Func<object, object>>()
                {
                    {typeof (IAudioClip), asset => new AudioClip((UnityEngine.AudioClip)asset)},
                    {typeof (IGameObject), asset => new GameObject((UnityEngine.GameObject)asset)},
                    {typeof (ICamera), asset => new Camera((UnityEngine.Camera)asset)},

                    {typeof (IScene), asset => new Scene((string)asset )}
                };

            mAssetWrapperService = new AssetWrapperService(delegatesByType);
        }

        public AssetBundle EngineAssetBundle
        {
            get { return mAssetBundle; }
        }

        public event AssetBundleDisposedEvent OnDisposed
        {
            add { mAssetBundleDisposedEventDelegate += value; }
            remove { mAssetBundleDisposedEventDelegate -= value; }
        }

        public T GetAsset<T>(string name)
        {
            Object asset = mAssetBundle.Load(name);
            return mAssetWrapperService.Wrap<T>(asset, name);
        }

        public void Dispose()
        {
            // Subscribers run while the bundle is still loaded; Unload(false) then frees the
            // bundle but keeps assets already loaded from it.
            DispatchOnDisposed(new AssetBundleDisposedEventArgs());
            mAssetBundle.Unload(false);
        }

        private void DispatchOnDisposed(AssetBundleDisposedEventArgs args)
        {
            // The local copy stops an unsubscribe on another thread from nulling the delegate
            // between the check and the call.
            AssetBundleDisposedEvent dispatcher = mAssetBundleDisposedEventDelegate;
            if (dispatcher != null)
            {
                dispatcher(this, args);
            }
        }
    }
}
