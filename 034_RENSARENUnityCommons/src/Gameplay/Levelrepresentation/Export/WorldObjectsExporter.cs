/*
 * Builds a WorldObjectDefinition for each active WorldObjectRoot in the loaded scenes. Each
 * definition holds a grid position, the object's unique identifier, its first start item and its
 * first loot table. The gridViewModel argument is not read here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Components;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.WorldObjects;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export
{
    public class WorldObjectsExporter : IWorldObjectsExporter
    {
        public WorldObjectDefinition[] Export(GridViewModel gridViewModel)
        {
            var worldObjects = GameObject.FindObjectsOfType<WorldObjectRoot>();
            var result = new List<WorldObjectDefinition>();

            foreach (var component in worldObjects)
            {
                // A null definition, returned for objects without an identifier, is still added,
                // so the result may contain null entries.
                var def = CreateDefinition(component);

                result.Add(def);
            }

            return result.ToArray();
        }

        private WorldObjectDefinition CreateDefinition(WorldObjectRoot component)
        {     
            var gameObject = component.gameObject;

            var position = component.transform.position;
            // The int casts truncate toward zero, and height (y) is dropped. For example, (3.7, 1,
            // -0.5) gives (3, 0).
            var intPosition = new IntVector2D((int)position.x, (int)position.z);
            
            var identifier = gameObject.GetComponent<UniqueGameObjectIdentifier>();
            if (identifier == null)
            {
                Debug.LogError("WorldObjectsExporter: Unique Game Object Identifier missing for world object");
                return null;
            }

            var startItem = new StartItem();
            // -1 stands for no start loot table.
            var startLootTable = -1;

            var behaviour = gameObject.GetComponent<StartItemsBehaviour>();
            if (behaviour != null)
            {
                // Only the first start item is exported. With an empty list, FirstOrDefault
                // replaces the new StartItem with the type's default.
                startItem = behaviour.StartItemsWithAmount.FirstOrDefault();

                // Only the first loot table is exported; any others are ignored.
                if (behaviour.StartLootTables.Any())
                {
                    startLootTable = behaviour.StartLootTables[0];
                }
            }
            var definition = new WorldObjectDefinition
            {
				Position = intPosition,
				UniqueId = identifier.Id,
                Item = startItem,
                LootTable = startLootTable
            };
            
            return definition;
        }
    }
}
