/*
 * Resolves every identity to the same fixed name and reports display-name caching as successful at
 * once, without any lookup.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI
{
    public class FakeDisplayNameResolver : IDisplayNameResolver
    {
        public IPromise<string> ResolveName(Guid identityId)
        {
            return new Promise<string>().Set("Fake account name");
        }

        public IPromise<bool> CacheDisplayNames(IEnumerable<Guid> identityIds)
        {
            return new Promise<bool>().Set(true);
        }
    }
}
