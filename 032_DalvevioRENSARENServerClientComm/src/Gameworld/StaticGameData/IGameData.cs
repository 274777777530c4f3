/*
 * Single access point to the static game data tables: skills, entity definitions, chance for
 * success, afflictions, status effects, loot tables, critical hits and their tables, AI
 * locomotion, day-night cycle and command sequences.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    public interface IGameData
    {
        ISkillDefinitionData Skills { get; }

        IEntityDefinitionData EntityDefinitions { get; }
        IChanceForSuccessData ChanceForSuccess { get; }

        IAfflictionsData Afflicitions { get; }

        IStatusEffectData StatusEffects { get; }

        ILootTableData LootTables { get; }

        ICriticalHitData CriticalHits { get; }

        ICriticalHitTableData CriticalHitTables { get; }

        IAILocomotionData AILocomotionData { get; }

        IDayNightCycleData DayNightCycle { get; }

        ICommandSequenceData CommandSequences { get; }
    }
}
