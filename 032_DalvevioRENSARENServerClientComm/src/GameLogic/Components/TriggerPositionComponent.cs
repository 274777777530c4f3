/*
 * Records, per trigger ID, where a spawn preview is centred, which way it faces and which cells it
 * covers. Triggers add themselves through AddPositionIfTriggerHasId, the indexer replaces entries,
 * and readers use TryGet.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using RENSAREN.Core.Compatibility.Components;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public struct SpawnPreviewInformation
    {
        public Vector2D CenterOfGravity { get; set; }
        public Vector3D Orientation { get; set; }
        public List<IntVector2D> SpawnPositions { get; set; }
    }

    public class TriggerPositionComponent : IInstantiableComponent, ITriggerPositionComponent
    {
        [IgnoreInSavegame] private readonly Dictionary<string, SpawnPreviewInformation> mLookupTable = new Dictionary<string, SpawnPreviewInformation>();

        [UsedImplicitly]
        public TriggerPositionComponent()
        {
        }

        /// <summary>
        /// Triggers with a null or empty ID are skipped, and a repeated ID overwrites the earlier
        /// entry. The entry centres on the trigger's cell and lists that single cell as its spawn
        /// position.
        /// </summary>
        public void AddPositionIfTriggerHasId(ITriggerDefinition definition)
        {
            if (string.IsNullOrEmpty(definition.Id))
            {
                return;
            }

            mLookupTable[definition.Id] = new SpawnPreviewInformation
            {
                CenterOfGravity = ((IntVector2D) definition.Position).ToVector2D(),
                Orientation = definition.Orientation.ToVector3D(),
                SpawnPositions = new List<IntVector2D>{(IntVector2D)definition.Position}
            };
        }

        public bool TryGet(string triggerId, out SpawnPreviewInformation information)
        {
            return mLookupTable.TryGetValue(triggerId, out information);
        }

        /// <summary>
        /// Write-only; reads go through TryGet, which returns false for an unknown ID instead of
        /// throwing.
        /// </summary>
        public SpawnPreviewInformation this[string triggerId]
        {
            set { mLookupTable[triggerId] = value; }
        }

        public object Instantiate()
        {
            return new TriggerPositionComponent();
        }
    }
}
