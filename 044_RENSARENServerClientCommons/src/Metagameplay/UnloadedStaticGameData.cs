/*
 * Stands in for static game data before it is loaded: one shared Instance, made through the
 * private constructor, whose six properties all throw InvalidOperationException on access.
 */
using System;
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Metagameplay
{
    class UnloadedStaticGameData : IStaticGameData
    {
        public static readonly IStaticGameData Instance = new UnloadedStaticGameData();

        private UnloadedStaticGameData()
        {
        }

        public ICoreCollection Cores
        {
            get { throw Exception(); }                
        }

        public ICharacterCollection Characters
        {
            get { throw Exception(); }                
        }

        public IAetherShellCollection AetherShells
        {
            get { throw Exception(); }                
        }

        public IMatchRewardCollection MatchRewards
        {
            get { throw Exception(); }
        }

        public ISkinCollection Skins
        {
            get { throw Exception(); }
        }

        public IEnumerable<IMapPresentationData> Maps
        {
            get { throw Exception(); }                
        }

        /// <summary>
        /// Builds the exception rather than throwing it, so each getter can write throw Exception()
        /// and every access gets a fresh exception with the same message.
        /// </summary>
        private static Exception Exception()
        {
            return new InvalidOperationException("Game data has not been loaded yet.");
        }
    }
}
