/*
 * Bundles the static game data sets behind IStaticGameData. Each set is wrapped once in its
 * collection type at construction, and the private setters keep the properties fixed afterwards.
 */
namespace RENSAREN.ServerClientCommons.Metagameplay
{
    using System.Collections.Generic;

    using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
    using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

    internal class LoadedStaticGameData : IStaticGameData
    {
        public ICoreCollection Cores
        {
            get;
            private set;
        }

        public ICharacterCollection Characters
        {
            get;
            private set;
        }

        public IAetherShellCollection AetherShells
        {
            get;
            private set;
        }

        public IMatchRewardCollection MatchRewards
        {
            get;
            private set;
        }

        public ISkinCollection Skins
        {
            get;
            private set;
        }

        public IMatchRewardBadgeCollection MatchRewardBadges
        {
            get;
            private set;
        }

        /// <summary>
        /// Stored as passed, not wrapped, so a deferred sequence given here is re-enumerated by
        /// each caller.
        /// </summary>
        public IEnumerable<IMapPresentationData> Maps
        {
            get;
            private set;
        }

        /// <summary>
        /// Every collection is created here from the raw data. Aether shells are built from skill
        /// data, and skins come from presentationData rather than from a separate skin list.
        /// </summary>
        public LoadedStaticGameData(IEnumerable<ICoreData> availableCores, IEnumerable<ICharacterData> availableCharacters, IEnumerable<ISkillData> availableAetherShells, IEnumerable<MatchRewardData> availableMatchRewards, IEnumerable<MatchRewardBadgeData> matchRewardBadges, IEnumerable<IMapPresentationData> maps, IPresentationData presentationData)
        {
            this.Maps = maps;
            this.Cores = new CoreCollection(availableCores);
            this.Characters = new CharacterCollection(availableCharacters);
            this.AetherShells = new AetherShellCollection(availableAetherShells);
            this.MatchRewards = new MatchRewardCollection(availableMatchRewards);
            this.MatchRewardBadges = new MatchRewardBadgeCollection(matchRewardBadges);
            this.Skins = new SkinCollection(presentationData);
        }
    }
}
