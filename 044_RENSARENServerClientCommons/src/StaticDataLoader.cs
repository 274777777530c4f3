using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using System.Reflection;
using Dalvevio.Core.Compatibility.Loading;
using Dalvevio.GameLogic.Loading;

namespace RENSAREN.ServerClientCommons
{
    /// <summary>
    /// The client and server loaders differ only in the assembly filter each passes in.
    /// </summary>
    public class StaticDataLoader
    {
        private readonly IJsonCompositeAdapter mJsonCompositeAdapter;
        private readonly GameLogicLoader mGameLogicLoader;

        public static StaticDataLoader CreateForClient(IJsonCompositeAdapter jsonCompositeAdapter)
        {
            // On the client, only assemblies whose full name contains "Dalvevio." or "RENSAREN."
            // pass the filter.
            return new StaticDataLoader(jsonCompositeAdapter, a => a.FullName.Contains("Dalvevio.") || a.FullName.Contains("RENSAREN."));
        }

        public static StaticDataLoader CreateForServer(IJsonCompositeAdapter jsonCompositeAdapter)
        {
            // On the server, every assembly passes the filter.
            return new StaticDataLoader(jsonCompositeAdapter, a => true);
        }

        private StaticDataLoader(IJsonCompositeAdapter jsonCompositeAdapter, Func<Assembly, bool> includeAssemblyPredicate)
        {
            mJsonCompositeAdapter = jsonCompositeAdapter;
            mGameLogicLoader = new GameLogicLoader();
            TypeRegistry.SetRegistryInstance(includeAssemblyPredicate);
        }

        /// <summary>
        /// Reads the "index" stream, which names the data files, and each file as one composite
        /// keyed by its name.
        /// </summary>
        public IDictionary<string, IComposite> Load()
        {
            return mGameLogicLoader.Load("index", mJsonCompositeAdapter.GetJsonStream);
        }
    }
}
