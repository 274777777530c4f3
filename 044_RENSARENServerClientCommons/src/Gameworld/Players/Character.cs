/*
 * Pairs one character's data with a skin and turns them into spawn candidates for a given position
 * component. A candidate's start cells come from the component's spawn grid positions. Its
 * fallback area is the bounding box of those cells, stretched along the component's view direction
 * after ClipAxis(1). The two-argument overload passes NoRestriction to the three-argument one.
 */
using System;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Players;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.Core.Compability.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;

namespace RENSAREN.ServerClientCommons.Gameworld.Players
{
    public class Character : ICharacter
    {
        private readonly ICharacterData mData;
        private readonly ISkinData mSkin;

        public Character(ICharacterData data, ISkinData skin)
        {
            mData = data;
            mSkin = skin;
        }

        public int TemplateId { get { return (int) Data.Id; } }

        public ulong SkinId {get { return mSkin.Id; } }

        public ICharacterData Data
        {
            get { return mData; }
        }

        public ISkinData SkinData
        {
            get { return mSkin; }
        }

        public CharacterSpawnCandidate GetSpawnCandidate(int index, IPositionComponent corePositionComponent)
        {
            return GetSpawnCandidate(index, corePositionComponent, ScriptedCharacterSpawnRestriction.NoRestriction);
        }

        public CharacterSpawnCandidate GetSpawnCandidate(int index, IPositionComponent corePositionComponent,
            ScriptedCharacterSpawnRestriction spawnRestriction)
        {
            // Start positions must come first, because the alternative area is derived from their
            // bounding box.
            var startPositions = GetSpawnStartPositions(corePositionComponent);
            var alternativeSpawnArea = GetAlternativeSpawnArea(corePositionComponent, startPositions);

            return new CharacterSpawnCandidate(
                index,
                mData,
                startPositions,
                alternativeSpawnArea,
                spawnRestriction,
                mSkin);
        }

        private static ICellPositionSet GetSpawnStartPositions(IPositionComponent corePositionComponent)
        {
            return new CellPositionSet(corePositionComponent.SpawnGridPositions);
        }

        /// <summary>
        /// The distance is the movement range minus one, but at least 2. For example, MovementRange
        /// 5 extends the box by 4, while MovementRange 1 or 2 gives 0 or 1 and is raised to 2.
        /// </summary>
        private BoundingBox GetAlternativeSpawnArea(IPositionComponent corePositionComponent, ICellPositionSet startPositions)
        {
            var basePositions = startPositions.BoundingBox;
            var clippedDirection = corePositionComponent.ViewDirection.ClipAxis(1);
            return basePositions.Extend(clippedDirection, Math.Max(mData.MovementRange - 1, 2));
        }
    }
}
