/*
 * Wraps a set of tile status flags and answers bitwise questions about them, and CoverType maps
 * the flags to a cover level.
 */
using System;
using RENSAREN.Core.Compability.Interfaces.Math;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;
using Math = System.Math;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map
{
    public class TileStatusEffect
    {
        private readonly TileStatusEffectProperties mProperties;

        public TileStatusEffect(TileStatusEffectProperties properties) {
            mProperties = properties;
        }

        public CellCoverType CoverType
        {
            get
            {
                // Full cover is checked first, so flags containing both full and half cover bits
                // report FullCover.
                if (MatchesAny(TileStatusEffectProperties.FullCover))
                        return CellCoverType.FullCover;
                else if (MatchesAny(TileStatusEffectProperties.HalfCover))
                    return CellCoverType.HalfCover;

                return CellCoverType.NoCover;
            }
        }

        public bool MatchesAny(TileStatusEffectProperties properties) {
            return ((mProperties & properties) != TileStatusEffectProperties.None);
        }

        /// <summary>
        /// This is exact equality, not a subset test: with flags A|B, MatchesAll(A) is false.
        /// </summary>
        public bool MatchesAll(TileStatusEffectProperties properties)
        {
            return (mProperties == properties);
        }

        /// <summary>
        /// Passing None returns true, since nothing can overlap it.
        /// </summary>
        public bool MatchesNoneOf(TileStatusEffectProperties properties)
        {
            return ((mProperties & properties) == TileStatusEffectProperties.None);
        }
    }
}
