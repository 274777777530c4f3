/*
 * Exposes read-only presentation data, with lookups by id for achievements, effects, agents,
 * skins, activities, conditions, calculations and maps, plus whole collections. It also inherits
 * the thank-you and hard currency package lookups, so one instance serves all of them.
 */
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData
{
    public interface IPresentationData : IThankYouStaticData, IHardCurrencyPackageStaticData
    {
        AchievementPresentationData Achievements(int achievementId);

        EffectPresentationData Effects(int effectId);

        AgentPresentationData Agents(int agentId);

        /// <summary>
        /// Skins are keyed by a ulong id, unlike the int ids of the other lookups here, matching
        /// the ulong skinId passed to IPlayer.GetSpawnInfo.
        /// </summary>
        SkinPresentationData Skins(ulong skinId);

        ActivityPresentationData Activities(int activityId);

        ConditionPresentationData Conditions(int conditionId);

        CalculationPresentationData Calculations(int calculationId);

        IEnumerable<VisualGameworld.TutorialPresentationData> AllTutorials { get; }

        IEnumerable<Metagameplay.IMapPresentationData> AllMaps { get; }

        Metagameplay.MapPresentationData Maps(int mapId);

        MissionPresentationData Mission { get; }

        IEnumerable<AchievementPresentationData> AllAchievements { get; }
        
        IEnumerable<LevelPresentationData> AllLevels { get; }

        IEnumerable<SkinPresentationData> AllSkins { get; }

        IEnumerable<TileEffectPresentationData> TileEffectPresentationData { get; }

        IEnumerable<AgentPresentationData> AllAgents { get; }
    }
}
