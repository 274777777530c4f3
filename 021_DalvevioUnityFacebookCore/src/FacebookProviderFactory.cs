/*
 * Maps each RuntimePlatform to one IFacebookProvider and hands out the provider for the running
 * platform. Register walks a provider's SupportedPlatforms and keeps the first provider seen for
 * each platform. Create looks up the platform, calls Init on that provider and returns it.
 * CreateDefaultProvider builds the SDK, Windows and Mac providers from the facades of an
 * IFacebookFacadeProvider and creates the one for the requested platform.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Collections;
using Dalvevio.Core.Compatibility.Diagnostic;
using Dalvevio.Core.Compatibility.NewPromises;
using Dalvevio.Core.Compatibility.Threading;
using UnityEngine;
using ILogger = Dalvevio.Core.Compatibility.Diagnostic.ILogger;

namespace Dalvevio.Unity.Facebook.Core
{
    public interface IFacebookProviderFactory
    {
        void Register(IFacebookProvider provider);

        IFacebookProvider Create(RuntimePlatform platform);
    }

    public sealed class FacebookProviderFactory : IFacebookProviderFactory
    {
        private readonly ILogger mLogger;
        private readonly IDictionary<RuntimePlatform, IFacebookProvider> mProviders = new DefaultableDictionary<RuntimePlatform, IFacebookProvider>(new NotSupportedFacebookProvider());

        public FacebookProviderFactory(ILogger logger)
        {
            mLogger = logger;
        }

        public void Register(IFacebookProvider provider)
        {
            foreach (var platform in provider.SupportedPlatforms)
            {
                // The first registration wins: a later provider that claims the same platform only
                // logs a warning naming the provider already kept.
                if (mProviders.ContainsKey(platform))
                {
                    mLogger.Warning("Platform {0} is supported by multiple providers. Using {1}", platform, mProviders[platform]);
                    continue;
                }

                mProviders.Add(platform, provider);
            }
        }

        public IFacebookProvider Create(RuntimePlatform platform)
        {
            // Init runs on every Create call, so its exceptions, such as ArgumentNullException for
            // a missing facade or DllNotFoundException, surface from Create.
            var provider = mProviders[platform];
            provider.Init();
            return provider;
        }

        public static IFacebookProvider CreateDefaultProvider(ILogger logger, RuntimePlatform platform, IFacebookFacadeProvider facadeProvider, params string[] requiredPermissions)
        {
            // This is checked before any provider is built, because FacebookSdkProvider's
            // constructor creates its completion source from PromiseFactory.Current.
            if (PromiseFactory.Current.SynchronizationContext is TransientSynchronizationContext)
            {
                throw new System.NotSupportedException("TransientSynchronizationContext ist not supported in Unity. Please make sure that you set PromiseFactory.Current to an instance using a supported SynchronizationContext!");
            }

            var sdkFacade = facadeProvider.FacebookSdkFacade;
            var macFacade = facadeProvider.MacFacade;
            var appId = sdkFacade.AppId;

            var factory = new FacebookProviderFactory(logger);

            // The three platform sets do not overlap (SDK: mobile, web players and editors;
            // Windows: WindowsPlayer; Mac: OSXPlayer), so this order logs no duplicate warnings.
            // The Windows and Mac providers reuse the app id read from the SDK facade.
            factory.Register(new FacebookSdkProvider(logger, sdkFacade, requiredPermissions));
            factory.Register(new WindowsFacebookProvider(appId, requiredPermissions));
            factory.Register(new FacebookMacProvider(macFacade, appId, requiredPermissions));
            
            return factory.Create(platform);
        }
    }
}
