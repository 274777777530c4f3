/*
 * Trigger activity context for a spawn manager definition. It chooses one of the definition's
 * spawn groups by weighted random selection and builds from it the character spawn infos, the
 * group's spawn activities and the manager's death activities. The spawn positions and their
 * centre of gravity are then stored in the trigger position component under the definition's Id.
 * The choice happens on first SpawnGroup access, or in the constructor when the definition has
 * exactly one group. ResetSpawnGroup clears the choice, so the next access rolls again, draws from
 * the generator again and overwrites the same preview entry.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Guid;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
    public class SpawnManagerTriggerActivityContext : ATriggerActivityContext
    {
        /// <summary>
        /// This getter has side effects on its first read after construction or reset: it consumes
        /// random numbers and writes the preview entry.
        /// </summary>
        public SpawnGroup SpawnGroup
        {
            get
            {
                EnsureSpawnGroup();
                
                return mSpawnGroup;
            }
        }
        
        /// <summary>
        /// Uses the definition's Id, or a new GUID string when that Id is null or empty.
        /// </summary>
        public string SpawnManagerTag { get; private set; }

        private readonly IRandomNumberGenerator mRandomNumberGenerator;
        private readonly ISpawnmanagerDefinition mSpawnmanagerDefinition;
        private readonly ITriggerPositionComponent mTriggerPositionComponent;

        private SpawnGroup mSpawnGroup;

        /// <summary>
        /// Both base stores are created here with AotCompatibleComparer keys.
        /// </summary>
        public SpawnManagerTriggerActivityContext(ISpawnmanagerDefinition spawnmanagerDefinition, IRandomNumberGenerator randomNumberGenerator, ITriggerPositionComponent triggerPositionComponent)
            : base(new Dictionary<string, float>(new Dalvevio.Core.Compatibility.AoT.AotCompatibleComparer<string>()), new Dictionary<string, string>(new Dalvevio.Core.Compatibility.AoT.AotCompatibleComparer<string>()))
        {
            mRandomNumberGenerator = randomNumberGenerator;
            mTriggerPositionComponent = triggerPositionComponent;
            mSpawnmanagerDefinition = spawnmanagerDefinition;
            SpawnManagerTag = string.IsNullOrEmpty( mSpawnmanagerDefinition.Id )
                ? AGuidProvider.Current.NewGuid().ToString()
                : mSpawnmanagerDefinition.Id;

            // With exactly one group the preview entry exists right after construction; with
            // several groups it waits until SpawnGroup is first read.
            if (mSpawnmanagerDefinition.Spawns.Count() == 1)
            {
                EnsureSpawnGroup();
            }
        }

        private void EnsureSpawnGroup()
        {
            // The null check keeps repeated reads from re-rolling the group or rewriting the
            // preview.
            if (mSpawnGroup != null) return;

            mSpawnGroup = SelectSpawnGroup(mRandomNumberGenerator);
            CalcPositionAndAddToTriggerPositionComponent();
        }

        /// <summary>
        /// The preview entry in the position component is left in place until the next selection
        /// replaces it.
        /// </summary>
        public void ResetSpawnGroup()
        {
            mSpawnGroup = null;
        }

        private void CalcPositionAndAddToTriggerPositionComponent()
        {
            // The positions are materialized once, so CenterOfGravity and SpawnPositions use the
            // same list.
            var spawnPositions = mSpawnGroup.SpawnInfos.Select( s => s.SpawnPosition.SpawnPoint )
                                                        .ToList();
            // The key is the definition's Id, not SpawnManagerTag, so the GUID fallback is not
            // used here.
            mTriggerPositionComponent[mSpawnmanagerDefinition.Id] = new SpawnPreviewInformation
                {
                    CenterOfGravity = spawnPositions.CenterOfGravity(),
                    SpawnPositions = spawnPositions
                };
        }

        /// <summary>
        /// Each group's own Weight decides how likely it is to be picked.
        /// </summary>
        private SpawnGroup SelectSpawnGroup(IRandomNumberGenerator randomNumberGenerator)
        {
            var selectedSpawn = randomNumberGenerator.SelectRandomItemFromWeightedList(
                ConvertSpawnGroupsToWeightedItems());
                      
            return new SpawnGroup(CreateCharacterSpawnInfos(selectedSpawn), 
                GetSpawnActivities(selectedSpawn),
                GetDeathActivities());
        }

        private IEnumerable<CharacterSpawnInfo> CreateCharacterSpawnInfos(ISpawngroupDefinition spawnGroupDefinition)
        {
            // The Select is deferred, so CharacterSpawnInfo objects are created when the sequence
            // is enumerated. Every spawn point gets the manager's Team and the group's squad
            // information.
            return spawnGroupDefinition.Spawns.Select(spawnPointDefinition =>
            {
                var spawnPointId = new SpawnPointId(spawnPointDefinition.ID);
                var spawnPosition = new SpawnPosition(spawnPointDefinition.Position, spawnPointDefinition.ViewDirection);
                return new CharacterSpawnInfo(spawnPointId, mSpawnmanagerDefinition.Team, spawnPointDefinition.Template, spawnPosition, spawnPointDefinition
                    , SquadSpawnInfo.Create(spawnGroupDefinition.SquadID, spawnGroupDefinition.SquadTagStrings));
            });
        }

        private static IEnumerable<ActivityRef> GetSpawnActivities(ISpawngroupDefinition spawnGroupDefinition) 
        {
            // A null activity list becomes an empty array, so SpawnGroup never receives null here.
            return spawnGroupDefinition.SpawnActivities ?? new ActivityRef[] { };
        }

        private IEnumerable<ActivityRef> GetDeathActivities() 
        {
            // Death activities come from the manager definition, so every selected group gets the
            // same set.
            return mSpawnmanagerDefinition.DeathActivities ?? new ActivityRef[] { };
        }

        private List<IWeightedItem<ISpawngroupDefinition>> ConvertSpawnGroupsToWeightedItems()
        {
            return mSpawnmanagerDefinition.Spawns.Select(spawnGroupDefinition => 
                (IWeightedItem<ISpawngroupDefinition>)new WeightedItem<ISpawngroupDefinition>(
                    spawnGroupDefinition, spawnGroupDefinition.Weight)).ToList();
        }

        public bool ParallelVisualization => mSpawnmanagerDefinition.ParallelVisualization;
    }
}
