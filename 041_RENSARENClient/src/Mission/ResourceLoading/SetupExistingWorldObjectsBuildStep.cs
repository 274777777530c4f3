/*
 * Mission build step that finds every existing entity with a unique id matching a level world
 * object. Each such entity gets a spawn component carrying that world object's loot table.
 * Entities without a matching definition are left unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace RENSAREN.Client.Mission.ResourceLoading
{
	public class SetupExistingWorldObjectsBuildStep : Mission.AMissionBuildStep
	{
		public SetupExistingWorldObjectsBuildStep(Mission.MissionBuilderContext context) : base(context)
		{
		}

		public override void Execute()
		{
			// The pairs are copied into an array, so the loop walks a fixed snapshot while it adds
			// components to the same entity system.
			KeyValuePair<Entity, UniqueIdComponent>[] entitiesWithUniqueIds = Context.MetaSystemsContext.EntitySystem.GetEntitiesAndComponent<UniqueIdComponent>().ToArray();
			// ToDictionary throws if two world objects in the level share a unique id.
			Dictionary<string, WorldObjectDefinition> allWorldObjectDefinitions = Context.Level.WorldObjects.ToDictionary(wo => wo.UniqueId);
			foreach (KeyValuePair<Entity, UniqueIdComponent> entityToUniqueIdPair in entitiesWithUniqueIds)
			{
				WorldObjectDefinition worldObjectDef;
				if (allWorldObjectDefinitions.TryGetValue(entityToUniqueIdPair.Value.Id, out worldObjectDef))
				{
					Context.MetaSystemsContext.EntitySystem.AddComponent(entityToUniqueIdPair.Key, new WorldObjectSpawnComponent() { LootTable = worldObjectDef.LootTable });
				}
			}

			OnFinishedCallback();
		}
	}
}
