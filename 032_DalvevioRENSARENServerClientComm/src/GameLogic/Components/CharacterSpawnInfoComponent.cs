/*
 * Carries the spawn data an entity was created from: the spawn info, its group id and the spawn
 * manager tag. The full constructor sets them once, and they are exposed read-only. None of them
 * is written to savegames, and the component is marked as one added at runtime.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    [SavegameRuntimeAddedComponent]
    public class CharacterSpawnInfoComponent : IComponent
    {
        [IgnoreInSavegame]
        private readonly CharacterSpawnInfo mCharacterSpawnInfo;

        /// <summary>
        /// Read through the stored spawn info on each access and cast to int.
        /// </summary>
        public int SpawnPointId => (int)mCharacterSpawnInfo.SpawnPointId;

        [IgnoreInSavegame]
        public string SpawnManagerTag { get; private set; }

        [IgnoreInSavegame]
        public SpawnGroupId SpawnGroupId { get; private set; }

        [UsedImplicitly]
        public CharacterSpawnInfoComponent()
        {
        }

        public CharacterSpawnInfoComponent(SpawnGroupId spawnGroupId, CharacterSpawnInfo characterSpawnInfo, string spawnManagerTag)
        {
            mCharacterSpawnInfo = characterSpawnInfo;
            SpawnGroupId = spawnGroupId;
            SpawnManagerTag = spawnManagerTag;
        }
    }
}
