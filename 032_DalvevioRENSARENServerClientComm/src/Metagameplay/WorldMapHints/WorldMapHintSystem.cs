/*
 * Records where world map battles were fought, as hints. Each hint is kept in memory and also in
 * an AIWorldMapHintRuntimeComponent on the campaign entity, from which the constructor rebuilds
 * the list. A WorldMapBattleEvent remembers the running battle. The following post battle event
 * appends one hint to both lists and forgets the battle.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Simulation;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.WorldMapHints
{
    public class WorldMapHintSystem : IWorldMapHintSystem
    {
        /// <summary>
        /// BattleEvents exposes this list itself, so callers can change it.
        /// </summary>
        private readonly List<WorldMapBattleHint> mBattleEvents = new List<WorldMapBattleHint>();

        public List<WorldMapBattleHint> BattleEvents { get { return mBattleEvents; } }

        private WorldMapBattle mRunningBattle;

		private readonly AIWorldMapHintRuntimeComponent mRuntimeData;

        public WorldMapHintSystem(MetaSystemsContext metaSystemsContext)
        {
            mRuntimeData = metaSystemsContext.EntitySystem.GetOrCreateComponent<AIWorldMapHintRuntimeComponent>(metaSystemsContext.CampaignEntity);
			// Stored node ids are turned back into graph nodes once, at construction.
			mBattleEvents.AddRange(mRuntimeData.BattleHints.Select(h =>
			{
				return new WorldMapBattleHint
				{
					Map = h.Map,
					Node = metaSystemsContext.NodeGraphSystem.GetGraphNodeFromId(h.NodeId),
				};
			}));
        }

        public void On(WorldMapBattleEvent eventData)
        {
            mRunningBattle = eventData.Battle;
        }

        public void On(WorldMapPostBattleEvent eventData)
        {
            // A post battle event with no preceding battle event is ignored.
            if (mRunningBattle == null)
            {
                return;
            }

            Logger.Default.Warning(string.Format("WorldMapHintSystem.On(): Battle @{0} Ended With {1}",
                                mRunningBattle.GraphNode.Id, eventData.WorldMapBattle.Result));

			// A hint is added whatever the battle's result; it uses the remembered battle's level
			// name and node.
			mBattleEvents.Add(new WorldMapBattleHint { Map = mRunningBattle.BattleComponent.LevelName, Node = mRunningBattle.GraphNode });
			mRuntimeData.BattleHints.Add(new AIWorldMapHintRuntimeComponent.BattleHint
			{
				Map = mRunningBattle.BattleComponent.LevelName,
				NodeId = mRunningBattle.GraphNode.Id
			});
            // Clearing the field means a repeated post battle event adds no duplicate hint.
            mRunningBattle = null;
        }
    }
}
