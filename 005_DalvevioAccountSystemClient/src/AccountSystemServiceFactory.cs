/*
 * Builds an account system service from configuration, a web request factory and a game name. Each
 * call creates a static context through a fresh StaticContextFactory, so two services built here
 * share no context. The two overloads differ only in the logger; the shorter one supplies a
 * NullLogger.
 */
using Dalvevio.AccountSystem.Interfaces;
using Dalvevio.Core.Compatibility.Diagnostic;
using Dalvevio.Core.Compatibility.Networking;

namespace Dalvevio.AccountSystem.Client
{
    public sealed class AccountSystemServiceFactory
    {
        public IAccountSystemService Create(AccountSystemConfiguration configuration, IWebRequestFactory webRequestFactory, string gameName, ILogger logger)
        {
            return new AccountSystemService(new StaticContextFactory(configuration, webRequestFactory, logger).Create(gameName));
        }

        public IAccountSystemService Create(AccountSystemConfiguration configuration, IWebRequestFactory webRequestFactory, string gameName)
        {
            return new AccountSystemService(new StaticContextFactory(configuration, webRequestFactory, new NullLogger()).Create(gameName));
        }
    }
}
