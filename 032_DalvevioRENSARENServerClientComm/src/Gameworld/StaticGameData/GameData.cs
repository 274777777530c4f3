/*
 * Builds the full set of static game data from one composite: each sub-collection pulls its own
 * component types from the same composite in its constructor, and the results are exposed through
 * get-only properties set once here. Construction runs in the order written, so a collection that
 * rejects its data (such as duplicate Ids in skill or entity definitions) throws out of this
 * constructor and no GameData is produced.
 */
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions.Loot;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing.Verification;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    public class GameData : IGameData
    {
        public GameData(IComposite composite)
        {
            Skills = new SkillDefinitionData( composite );

            EntityDefinitions = new EntityDefinitionData( composite );
            ChanceForSuccess = new ChanceForSuccessData( composite );
            Afflicitions = new AfflictionData( composite );
            StatusEffects = new StatusEffectData( composite );

            LootTables = new LootTableData( composite );
            CriticalHits = new CriticalHitData( composite );
            CriticalHitTables = new CriticalHitTableData( composite );

            // Only the first AILocomotionData component is used; if the composite has none, the
            // property is null.
            AILocomotionData = composite.GetComponents<AILocomotionData>().FirstOrDefault();

            // Day/night definitions keep composite order, which decides which window wins when
            // they overlap.
            DayNightCycle = new DayNightCycleData(composite.GetComponents<DayNightCycleDefinition>().ToArray());
            
            CommandSequences = new CommandSequenceData( composite.GetComponents<ExpectedCommandSequence>() );
        }

        public ICommandSequenceData CommandSequences { get; }
        public ISkillDefinitionData Skills { get; }
        public IEntityDefinitionData EntityDefinitions { get; }
        public IChanceForSuccessData ChanceForSuccess { get; }
        public IAfflictionsData Afflicitions { get; }
        public IStatusEffectData StatusEffects { get; }
        public ILootTableData LootTables { get; }
        public ICriticalHitData CriticalHits { get; }
        public ICriticalHitTableData CriticalHitTables { get; }
        public IAILocomotionData AILocomotionData { get; }
        public IDayNightCycleData DayNightCycle { get; }
    }
}
