/*
 * Serves the static presentation records (achievements, effects, agents, skins, maps, shop
 * packages and more) out of one composite that holds them as components. Every lookup by id goes
 * through one generic helper that filters the components of the asked type by their id. The list
 * properties hand back the composite's components of one type as they come. The class keeps no
 * state but the composite, so the composite must hold its records before the first lookup.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    /// <summary>
    /// The presentation records of the "presentation" composite, looked up by their id. A lookup
    /// by id throws when no record of that kind has the id; the mission record is the single one
    /// of its kind.
    /// </summary>
    public class StaticPresentationData : IPresentationData
    {
        /// <summary>
        /// The only state: every member reads from it on each call, and nothing is cached in this
        /// class.
        /// </summary>
        private readonly IComposite mComposite;

        public StaticPresentationData(IComposite composite)
        {
            mComposite = composite;
        }

        private T ById<T>(ulong id) where T : APresentationData
        {
            // LINQ Single throws both when no component of type T has the id and when two or more
            // do, so ids must be unique within each record type. Records of different types may
            // share an id, because only components of type T are searched. The search is a linear
            // scan over the T components.
            return mComposite.GetComponents<T>().Single(p => p.Id == id);
        }

        public AchievementPresentationData Achievements(int achievementId)
        {
            // The int ids are cast to ulong. In the default unchecked context a negative id such
            // as -1 becomes 18446744073709551615, so it is searched as a huge value rather than
            // rejected.
            return ById<AchievementPresentationData>((ulong) achievementId);
        }

        public EffectPresentationData Effects(int effectId)
        {
            return ById<EffectPresentationData>((ulong) effectId);
        }

        public AgentPresentationData Agents(int agentId)
        {
            return ById<AgentPresentationData>((ulong) agentId);
        }

        /// <summary>
        /// Skin and thank-you ids are taken as ulong directly, with no cast.
        /// </summary>
        public SkinPresentationData Skins(ulong skinId)
        {
            return ById<SkinPresentationData>(skinId);
        }

        public ActivityPresentationData Activities(int activityId)
        {
            return ById<ActivityPresentationData>((ulong) activityId);
        }

        public ConditionPresentationData Conditions(int conditionId)
        {
            return ById<ConditionPresentationData>((ulong) conditionId);
        }

        public CalculationPresentationData Calculations(int calculationId)
        {
            return ById<CalculationPresentationData>((ulong) calculationId);
        }

        public IEnumerable<TutorialPresentationData> AllTutorials
        {
            get { return mComposite.GetComponents<TutorialPresentationData>(); }
        }

        public IEnumerable<IMapPresentationData> AllMaps
        {
            // The MapPresentationData components are cast to the interface one by one, lazily, as
            // the result is enumerated.
            get { return mComposite.GetComponents<MapPresentationData>().Cast<IMapPresentationData>(); }
        }

        public MapPresentationData Maps(int mapId)
        {
            return ById<MapPresentationData>((ulong) mapId);
        }

        public MissionPresentationData Mission
        {
            get { return mComposite.SingleComponent<MissionPresentationData>(); }
        }

        public IEnumerable<AchievementPresentationData> AllAchievements
        {
            get { return mComposite.GetComponents<AchievementPresentationData>(); }
        }

        public IEnumerable<LevelPresentationData> AllLevels
        {
            get { return mComposite.GetComponents<LevelPresentationData>(); }
        }

        public IEnumerable<SkinPresentationData> AllSkins
        {
            get { return mComposite.GetComponents<SkinPresentationData>(); }
        }

        public IEnumerable<TileEffectPresentationData> TileEffectPresentationData
        {
            get { return mComposite.GetComponents<TileEffectPresentationData>(); }
        }

        public IEnumerable<AgentPresentationData> AllAgents
        {
            get { return mComposite.GetComponents<AgentPresentationData>(); }
        }

        public ThankYouPresentationData ThankYou(ulong thankYouId)
        {
            return ById<ThankYouPresentationData>(thankYouId);
        }

        public HardCurrencyPackagePresentationData HardCurrencyPackage(int packageId)
        {
            return ById<HardCurrencyPackagePresentationData>((ulong) packageId);
        }

        public IEnumerable<HardCurrencyPackagePresentationData> AllHardCurrencyPackages
        {
            get { return mComposite.GetComponents<HardCurrencyPackagePresentationData>(); }
        }
    }
}
