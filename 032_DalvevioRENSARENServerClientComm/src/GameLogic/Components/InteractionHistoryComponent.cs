/*
 * Keeps the entities that interacted with its owner, in order of addition and with repeats, and
 * saves that list.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using FullSerializer;
using RENSAREN.Core.Compatibility.Components;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class InteractionHistoryComponent : IComponent
    {
        [IncludeInSavegame]
        [fsIgnore]
        public List<Entity> InteractionHistory { get; set; }

        public InteractionHistoryComponent()
        {
            InteractionHistory = new List<Entity>();
        }

        /// <summary>
        /// Starts the history with one entry, so GetMostRecentInteration is valid at once.
        /// </summary>
        public InteractionHistoryComponent(Entity entity)
        {
            InteractionHistory = new List<Entity>();
            AddInteractionBy(entity);
        }

        public void AddInteractionBy(Entity entity)
        {
            InteractionHistory.Add(entity);
        }

        public Entity GetMostRecentInteration()
        {
            // The last element is the newest. On an empty history the index is -1 and the list
            // indexer throws ArgumentOutOfRangeException.
            return InteractionHistory[InteractionHistory.Count - 1];
        }
    }
}
