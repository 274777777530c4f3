/*
 * Gives typed access to the static data composites, looked up by the name constants. Each property
 * builds its wrapper on first read through a null-coalescing assignment and returns the stored
 * wrapper after that. The dictionary is therefore read at most once per part while that part's
 * wrapper exists.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;

namespace RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    /// <summary>
    /// All static data, one composite per data file named in the index. Each part is built on first
    /// use and kept, so a file missing from the index throws KeyNotFoundException only when its
    /// part is first read.
    /// </summary>
    public class StaticData : IStaticData
    {
        /// <summary>
        /// These keys select entries in the dictionary passed to the constructor. If a value is
        /// changed, it must still match the key the dictionary was filled with.
        /// </summary>
        public const string DATA_AGENTS = "agent";
        public const string DATA_GLOBALS = "globals";
        public const string DATA_PRESENTATION = "presentation";
        public const string DATA_METAGAMEPLAY = "metagameplay";
        public const string DATA_GAMEPLAY = "gameplay";
        /// <summary>
        /// Held by reference. An entry replaced after its part was first read is never seen by that
        /// part, because the wrapper already exists.
        /// </summary>
        private readonly IDictionary<string, IComposite> mDataDictionary;
        private IAgentData mAgentData;
        private IGlobalData mGlobals;
        private IPresentationData mPresentationData;
        private IStaticMetagameplayData mStaticMetagameplayData;
        private IGameplayData mGameplayData;

        public StaticData(IDictionary<string, IComposite> dataDictionary)
        {
            mDataDictionary = dataDictionary;
        }

        public IAgentData AgentData
        {
            // The agent part is the only one that wraps a single AgentData component taken from
            // its composite rather than the composite itself.
            get { return mAgentData ?? (mAgentData = new StaticAgentData(mDataDictionary[DATA_AGENTS].SingleComponent<AgentData>())); }
        }

        public IGlobalData Globals
        {
            get { return mGlobals ?? (mGlobals = new StaticGlobalData(mDataDictionary[DATA_GLOBALS])); }
        }

        public IPresentationData PresentationData
        {
            get { return mPresentationData ?? (mPresentationData = new StaticPresentationData(mDataDictionary[DATA_PRESENTATION])); }
        }

        public IStaticMetagameplayData StaticMetagameplayData
        {
            get { return mStaticMetagameplayData ?? (mStaticMetagameplayData = new StaticMetaGameplayData(mDataDictionary[DATA_METAGAMEPLAY])); }
        }

        public IGameplayData GameplayData
        {
            get { return mGameplayData ?? (mGameplayData = new StaticGameplayData(mDataDictionary[DATA_GAMEPLAY])); }
        }
    }
}
