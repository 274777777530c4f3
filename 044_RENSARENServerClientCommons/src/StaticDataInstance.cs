/*
 * Loads static game data through a StaticDataLoader, wraps the raw composite dictionary in
 * StaticData, initialises the global StaticGameData from it, and keeps both the dictionary and the
 * wrapper for later reads.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;

namespace RENSAREN.ServerClientCommons
{
    public class StaticDataInstance
    {
        private IDictionary<string, IComposite> mDataDictionary;

        private IStaticData mStaticData;
        public static StaticDataInstance Load(StaticDataLoader staticDataLoader)
        {
            var dataDictionary = staticDataLoader.Load();
            StaticData staticData = new StaticData(dataDictionary);
            // Each Load call passes its data to the shared StaticGameData, not only to the
            // returned instance.
            Metagameplay.StaticGameData.InitializeFrom(staticData);
            return new StaticDataInstance(dataDictionary, staticData);
        }

        public IDictionary<string, IComposite> DataDictionary
        {
            get { return mDataDictionary; }
            private set { mDataDictionary = value; }
        }

        public IStaticData StaticData
        {
            get { return mStaticData; }
            private set { mStaticData = value; }
        }

        /// <summary>
        /// Private, so Load is the only way to create an instance.
        /// </summary>
        private StaticDataInstance(IDictionary<string, IComposite> dataDictionary, IStaticData staticData)
        {
            DataDictionary = dataDictionary;
            StaticData = staticData;
        }
    }
}
