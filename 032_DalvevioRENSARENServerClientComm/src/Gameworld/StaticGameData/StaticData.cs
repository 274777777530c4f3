using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    public class StaticData : IStaticData
	{
        public const string DATA_GAMEDATA = "gamedata";
        public const string DATA_METAGAMEPLAY = "metagameplay";
        public const string DATA_GLOBALS = "globals";
        public const string DATA_AGENTS = "agent";
        public const string DATA_SERVER = "serverData";
        public const string MAP = "map";
        public const string DATA_INDEX = "index";
        public const string DATA_IDS = "ids";
        private readonly IDictionary<string, IComposite> mDataDictionary;
        private IAgentData mAgentData;
        private IGameData mGameData;
        private IGlobalData mGlobals;

        /// <summary>
        /// The dictionary is kept by reference and read lazily, so it must hold the needed keys by
        /// the time a property is first accessed.
        /// </summary>
        public StaticData(IDictionary<string, IComposite> dataDictionary)
        {
            mDataDictionary = dataDictionary;
        }

        #region Implementation of IStaticData

        /// <summary>
        /// Provides the game related data that is stored in the game database. Do not manipulate it!
        /// </summary>
        public IGameData GameData
        {
            // Each accessor builds its wrapper on first use and caches it, so a missing key in the
            // dictionary throws KeyNotFoundException only when that property is first read, not in
            // the constructor.
            get { return mGameData ?? (mGameData = new GameData(mDataDictionary[DATA_GAMEDATA])); }
        }

        /// <summary>
        /// Provides the agent related data that is stored in the agent database. Do not manipulate it!
        /// </summary>
        public IAgentData AgentData
        {
            get { return mAgentData ?? (mAgentData = new StaticAgentData(mDataDictionary[DATA_AGENTS].SingleComponent<AgentData>())); }
        }

        public IGlobalData Globals
        {
            get
            {
                // Globals reads both the globals and the gamedata composites, because activities
                // are merged in from the skill definitions held in gamedata.
                return mGlobals ?? (mGlobals = new StaticGlobalData(mDataDictionary[DATA_GLOBALS], mDataDictionary[DATA_GAMEDATA]));
            }
        }

        #endregion
    }
}
