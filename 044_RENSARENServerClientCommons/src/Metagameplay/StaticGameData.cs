/*
 * Holds process-wide static game data behind one static reference that starts as the unloaded
 * placeholder. InitializeFrom extracts cores, characters, aether shells, match rewards and reward
 * badges from raw static data and installs the loaded result; Reset puts the placeholder back; Set
 * swaps in any non-null instance.
 */
using System;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.VisualGameworld;

namespace RENSAREN.ServerClientCommons.Metagameplay
{
    public static class StaticGameData
    {
        /// <summary>
        /// Never null: the initializer and the check in Set keep readers of Instance from seeing
        /// null.
        /// </summary>
        private static IStaticGameData sInstance = UnloadedStaticGameData.Instance;

        public static IStaticGameData Instance
        {
            get { return sInstance; }
        }

        public static void InitializeFrom(IStaticData staticData)
        {
            var dataExtractors = new DataExtractors(staticData);
            // Every extraction runs before Set is called, so if one throws, the previous instance
            // stays in place.
            Set(new LoadedStaticGameData(
                dataExtractors.CoreDataExtractor.ExtractAllCores(),
                dataExtractors.CharacterDataExtractor.ExtractCharacters(),
                dataExtractors.SkillDataExtractor.ExtractAetherShells(),
                dataExtractors.GameplayDataExtractor.ExtractMatchRewards(),
                dataExtractors.GameplayDataExtractor.ExtractMatchRewardBadges(),
                staticData.PresentationData.AllMaps,
                staticData.PresentationData));
        }

        public static void Reset()
        {
            Set(UnloadedStaticGameData.Instance);
        }

        public static void Set(IStaticGameData staticGameData)
        {
            if (staticGameData == null) { throw new ArgumentNullException("staticGameData"); }

            sInstance = staticGameData;
        }
    }
}
