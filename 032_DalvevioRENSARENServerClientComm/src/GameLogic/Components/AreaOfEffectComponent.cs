/*
 * Area-of-effect definition and runtime state. It holds the range, line-of-sight and per-tile
 * settings, the prefab and height, the spread and duration behaviours, the tile processors and the
 * enter, exit and stay activity lists. At runtime it tracks affected tiles in ActiveEffectTiles
 * and movement triggers in MovementTriggers. Only ActiveEffectTiles is marked for the savegame.
 * Instantiate builds a per-use copy from this template.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.AreaOfEffect;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using FullSerializer;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class AreaOfEffectComponent : IInstantiableComponent
    {
        
        [IgnoreInSavegame]
        public int AreaOfEffectRange { get; set; }

        [IgnoreInSavegame]
        public bool IgnoreLineOfSight { get; set; }

        [IgnoreInSavegame]
        public bool FireOnEachTile { get; set; }

        [IgnoreInSavegame]
        public string PrefabPath { get; set; }

        [IgnoreInSavegame]
        public float Height { get; set; }

        [IgnoreInSavegame]
        public OccupationTile OccupationTile { get; set; }

        [IgnoreInSavegame]
        public VisibilityTile VisibilityTile { get; set; }

        [IgnoreInSavegame]
        public IAreaOfEffectVisualSpreadBehaviour SpreadVisualSpreadBehaviour { get; set; }

        [IgnoreInSavegame]
        public IAreaOfEffectSpreadBehaviour SpreadAreaBehaviour { get; set; }

        [IgnoreInSavegame]
        public IAreaOfEffectTileDurationBehaviour EffectTileDurationBehaviour { get; set; }

        [IgnoreInSavegame]
        public ITileOccupationProcessor TileOccupationProcessor { get; set; }

        [IgnoreInSavegame]
        public ITileVisibilityProcessor TileVisibilityProcessor { get; set; }

        /// <summary>
        /// The three activity lists start empty, not null. Instantiate relies on this, because
        /// ToList on a null list would throw.
        /// </summary>
        [IgnoreInSavegame]
        public List<Activity> OnEnterActivities { get; set; } = new List<Activity>();

        [IgnoreInSavegame]
        public List<Activity> OnExitActivities { get; set; } = new List<Activity>();

        [IgnoreInSavegame]
        public List<Activity> OnStayActivities { get; set; } = new List<Activity>();
        
        /// <summary>
        /// The only member marked IncludeInSavegame, so the set of active tiles and each tile's
        /// lifetime counters survive a save and load. FullSerializer skips it because of fsIgnore.
        /// </summary>
        [IncludeInSavegame]
        [fsIgnore]
        public Dictionary<IntVector2D, TileEffect> ActiveEffectTiles = new Dictionary<IntVector2D, TileEffect>();
        /// <summary>
        /// Runtime-only list that is neither saved nor written by FullSerializer.
        /// </summary>
        [IgnoreInSavegame]
        [fsIgnore]
        public List<Trigger.ARuntimeMovementTrigger> MovementTriggers = new List<Trigger.ARuntimeMovementTrigger>();

        [IgnoreInSavegame]
        public AoEType Type { get; set; }

        public object Instantiate()
        {
            // The behaviour and processor objects are assigned by reference, so the template and
            // every copy share the same instances. Each activity list is copied into a new list,
            // so adding to or removing from one copy's list leaves the others unchanged.
            // ActiveEffectTiles and MovementTriggers are not assigned here, so the field
            // initializers give each copy empty collections.
            return new AreaOfEffectComponent()
            {
                AreaOfEffectRange = AreaOfEffectRange,
                IgnoreLineOfSight = IgnoreLineOfSight,
                FireOnEachTile = FireOnEachTile,
                PrefabPath = PrefabPath,
                Height = Height,
                OccupationTile = OccupationTile,
                VisibilityTile = VisibilityTile,
                SpreadVisualSpreadBehaviour = SpreadVisualSpreadBehaviour,
                SpreadAreaBehaviour = SpreadAreaBehaviour,
                EffectTileDurationBehaviour = EffectTileDurationBehaviour,
                TileOccupationProcessor = TileOccupationProcessor,
                OnEnterActivities = OnEnterActivities.ToList(),
                OnExitActivities = OnExitActivities.ToList(),
                OnStayActivities = OnStayActivities.ToList(),
                Type = Type
            };
        }
    }
}
