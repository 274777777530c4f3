/*
 * Bundles what the client needs to show a core spawning: position, view direction, skill and
 * aether-shell data, effect feedback, and the core's data and skin taken from the player at
 * construction. AgentId, PlayerId and TeamID come from the stored agent and player. Health, Aether
 * and FactionID are looked up in the entity system on every read, so they show the current state
 * rather than the state at spawn. All of these getters need the full constructor to have run.
 */
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents
{
    using System.Collections.Generic;

    using global::RENSAREN.Core.Compability.Interfaces.Math;

    using global::RENSAREN.ServerClientCommons.Interfaces.GameLogic;
    using global::RENSAREN.ServerClientCommons.Interfaces.Gameworld.Players;
    using global::RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

    public class CoreSpawnVisualizationEvent
    {
        #region Fields

        /// <summary>
        ///     The entity system.
        /// </summary>
        private readonly IEntitySystem mEntitySystem;

        /// <summary>
        ///     The agent.
        /// </summary>
        private readonly Agent mAgent;

        /// <summary>
        ///     The player.
        /// </summary>
        private readonly IPlayer mPlayer;
        #endregion

        #region Public Properties

        /// <summary>
        ///     Gets the SkillLoadout.
        /// </summary>
        public List<RuntimeSkillData> SkillLoadout { get; private set; }

        public IEnumerable<ISkillData> AetherShellData { get; set; }

        public ICoreData CoreData { get; private set; }

        /// <summary>
        /// Delegates to CoreData, so it needs CoreData to be set, and the parameterless constructor
        /// leaves it null.
        /// </summary>
        public IVisualizationData VisualizationData
        {
            get
            {
                return this.CoreData.VisualizationData;
            }
        }

        public Vector2D ViewDirection { get; private set; }

        public IEffectFeedback EffectFeedback { get; private set; }

        /// <summary>
        ///     Gets the skin data.
        /// </summary>
        public ISkinData SkinData { get; private set; }

        public Vector2D WorldPosition { get; private set; }
        #endregion

        #region Constructors and Destructors

        public CoreSpawnVisualizationEvent(
            IEntitySystem entitySystem,
            Agent agent, 
            IPlayer player, 
            Vector2D worldPosition, 
            List<RuntimeSkillData> skillLoadout, 
            IEnumerable<ISkillData> aetherShellData, 
            Vector2D viewDirection, 
            IEffectFeedback effectFeedback)
        {
            mEntitySystem = entitySystem;
            mAgent = agent;
            mPlayer = player;
            EffectFeedback = effectFeedback;
            this.SkillLoadout = skillLoadout;
            this.AetherShellData = aetherShellData;
            this.WorldPosition = worldPosition;
            // Core data and skin are read from player.Core once, here. Assigning a different Core
            // to the player afterwards does not change these properties.
            this.CoreData = player.Core.Data;
            this.SkinData = player.Core.SkinData;

            ViewDirection = viewDirection;
        }

        #endregion

        /// <summary>
        /// Sets nothing, so the private fields read by AgentId, PlayerId, TeamID, Health, Aether
        /// and FactionID stay null.
        /// </summary>
        public CoreSpawnVisualizationEvent() {}

        #region Public Properties

        /// <summary>
        ///     Gets the AgentId.
        /// </summary>
        public int AgentId
        {
            get
            {
                return this.mAgent.Id;
            }
        }

        public ulong PlayerId
        {
            get
            {
                return this.mPlayer.ID;
            }
        }

        public int TeamID
        {
            get
            {
                return this.mPlayer.TeamId;
            }
        }

        /// <summary>
        /// Fetches the bridge component for the agent on each access, so two reads can differ if
        /// health changes between them.
        /// </summary>
        public int Health
        {
            get
            {
                return this.mEntitySystem.GetComponent<IEntitySystemToGamelogicBridgeComponent>(this.mAgent).CurrentHealth;
            }
        }

        public AetherValue Aether
        {
            get
            {
                return this.mEntitySystem.GetComponent<IEntitySystemToGamelogicBridgeComponent>(this.mAgent).CurrentAether;
            }
        }

        /// <summary>
        /// Taken from the agent's FactionComponent, whereas TeamID comes from the player.
        /// </summary>
        public ulong FactionID
        {
            get
            {
                return this.mEntitySystem.GetComponent<FactionComponent>(this.mAgent).Id;
            }
        }
        #endregion
    }
}
