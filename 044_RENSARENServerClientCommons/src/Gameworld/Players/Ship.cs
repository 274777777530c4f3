/*
 * Holds a player's core. Its data, spawn info and skin are set once in the constructor and only
 * read after that.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Players;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.Gameworld.Players
{
    /// <summary>
    /// A player's core: its static data, where it spawns and the skin it wears.
    /// </summary>
    public class Ship : ICore
    {
        private readonly ICoreData mData;
        private readonly SpawnInfo mSpawnInfo;
        private readonly ISkinData mSkin;

        public Ship(ICoreData data, SpawnInfo spawnInfo, ISkinData skin)
        {
            mData = data;
            mSpawnInfo = spawnInfo;
            mSkin = skin;
        }

        /// <summary>
        /// Computed on every read by casting Data.Id to int. A null data object would throw here,
        /// not in the constructor.
        /// </summary>
        public int TemplateId { get { return (int) Data.Id; } }

        public ICoreData Data
        {
            get { return mData; }
        }

        public SpawnInfo SpawnInfo
        {
            get { return mSpawnInfo; }
        }

        public ISkinData SkinData
        {
            get { return mSkin; }
        }
    }
}
