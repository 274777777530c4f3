/*
 * Collects gameworld systems in a lookup and connects them, together with the core systems exposed
 * as properties, to the event system. EventSystem must be set before any of Add, Intialize or
 * Dispose is called, because all three use it. Dispose reverses every registration and then
 * disposes the lookup.
 */
using System;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Dialogue;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Factions;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems
{
    /// <summary>
    /// A container class that holds the initialized systems for both the server and the client.
    /// </summary>
    public class MetaSystemsContext : IDisposable
    {
        private readonly GameworldSystemsLookup mSystems = new GameworldSystemsLookup();

        /// <summary>
        /// A system implementing IEventSystemInterest is registered immediately, so it receives
        /// events from this point on.
        /// </summary>
        public void Add<T>(T system) where T: IGameworldSystem
        {
            mSystems.Add(system);

            if (system is IEventSystemInterest)
            {
                EventSystem.Register((IEventSystemInterest)system);
            }
        }

        public T Get<T>() where T : IGameworldSystem
        {
            return mSystems.Get<T>();
        }

        public IEventSystem EventSystem { get; set; }

        public IStateSystem StateSystem { get; set; }

        public IInventorySystem InventorySystem { get; set; }

        public IEquipmentSystem EquipmentSystem { get; set; }

        public EntitySystem EntitySystem { get; set; }

        public INodeGraphSystem NodeGraphSystem { get; set; }

        public IGameStateController GameStateController { get; set; }

        public IStatusValueSystem StatusValueSystem { get; set; }

        public IDialogueSystem DialogueSystem { get; set; }

        public IFactionSystem FactionSystem { get; set; }

        public DebugContext DebugContext { get; set; }

        public Entity CampaignEntity { get; set; }

        /// <summary>
        /// Registers the six core systems, so their properties must be assigned first. Systems
        /// added through Add are not handled here, because Add has already registered them.
        /// </summary>
        public void Intialize()
        {
            EventSystem.Register(StatusValueSystem);
            EventSystem.Register(EntitySystem);
            EventSystem.Register(StateSystem);
            EventSystem.Register(InventorySystem);
            EventSystem.Register(FactionSystem);
            EventSystem.Register(EquipmentSystem);
        }

        public void Dispose()
        {
            // Added systems are unregistered first. The core systems follow, in the reverse of
            // their registration order in Intialize.
            foreach (var system in mSystems)
            {
                if (system is IEventSystemInterest)
                {
                    EventSystem.Unregister((IEventSystemInterest) system);
                }
            }

            EventSystem.Unregister(EquipmentSystem);
            EventSystem.Unregister(FactionSystem);
            EventSystem.Unregister(InventorySystem);
            EventSystem.Unregister(StateSystem);
            EventSystem.Unregister(EntitySystem);
            EventSystem.Unregister(StatusValueSystem);

            // The lookup is disposed last, after every system has stopped receiving events.
            mSystems.Dispose();
        }
    }
}
