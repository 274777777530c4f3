using System;
using System.Collections.Generic;

namespace Dalvevio.Core.Unity
{
    /// <summary>
    /// Wraps loaded assets with the factory registered for the requested type. A scene is no
    /// loadable object, so where nothing was loaded the asset's name is handed on instead.
    /// </summary>
    public sealed class AssetWrapperService : IAssetWrapperService
    {
        private readonly Dictionary<Type, Func<object, object>> mDelegatesByType;

        public AssetWrapperService(Dictionary<Type, Func<object, object>> delegatesByType)
        {
            mDelegatesByType = delegatesByType;
        }

        public T Wrap<T>(object asset, string assetName)
        {
            var source = asset ?? assetName;
            Func<object, object> wrap;
            if (mDelegatesByType.TryGetValue(typeof(T), out wrap))
            {
                return (T)wrap(source);
            }

            // Types without a factory are handed out as they are, when they fit.
            return source is T ? (T)source : default(T);
        }
    }
}
