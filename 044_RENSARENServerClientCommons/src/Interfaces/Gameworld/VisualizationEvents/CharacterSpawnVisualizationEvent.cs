/*
 * Describes a character spawn for visualization by mixing values captured at construction, such as
 * position, view direction, skills and skin, with values read live through the stored entity
 * system, agent and player. Health, aether and faction are looked up as components of the agent
 * each time they are read, while ids and team come straight from the agent and player objects.
 * Nothing is cached, so repeated reads can differ if the underlying state changes between them.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Players;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents
{
    public class CharacterSpawnVisualizationEvent
    {
        private readonly IEntitySystem mEntitySystem;
        private readonly Agent mAgent;
        private readonly IPlayer mPlayer;

        /// <summary>
        /// The list is stored as passed, not copied, so later changes to the caller's list show up
        /// here.
        /// </summary>
        public List<RuntimeSkillData> SkillLoadout { get; private set; }
        public Vector2D WorldPosition { get; private set; }
        public ICharacterData CharacterData { get; private set; }
        /// <summary>
        /// Forwards to CharacterData on every read, so it needs CharacterData to be set.
        /// </summary>
        public IVisualizationData VisualizationData { get { return CharacterData.VisualizationData; } }
        public Vector2D ViewDirection { get; private set; }
      
        public IEffectFeedback EffectFeedback { get; private set; }
        public IPredefinedCommands PredefinedCommands { get; private set; }
        public int TurnSlot { get; private set; }
        public bool InitialSpawn { get; private set; }
        public ISkinData SkinData { get; private set; }

        public CharacterSpawnVisualizationEvent(
            IEntitySystem entitySystem, 
            Agent agent,
            IPlayer player, 
            Vector2D worldPosition, 
            ICharacterData characterData, 
            List<RuntimeSkillData> skillLoadout, 
            Vector2D viewDirection, 
            IEffectFeedback effectFeedback, 
            IPredefinedCommands predefinedCommands, 
            int slot,
            bool initialSpawn,
            ISkinData skinData)
        {
            mEntitySystem = entitySystem;

            mAgent = agent;
            mPlayer = player;

            PredefinedCommands = predefinedCommands;
            TurnSlot = slot;
            InitialSpawn = initialSpawn;
            SkinData = skinData;
            EffectFeedback = effectFeedback;
            SkillLoadout = skillLoadout;
            WorldPosition = worldPosition;
            CharacterData = characterData;
            ViewDirection = viewDirection;
        }

        /// <summary>
        /// Leaves every field and property at its default; the computed properties below rely on
        /// fields that only the full constructor sets.
        /// </summary>
        public CharacterSpawnVisualizationEvent() { }

        public int AgentId
        {
            get { return mAgent.Id; }
        }

        public ulong PlayerId
        {
            get { return mPlayer.ID; }
        }

        public int TeamID
        {
            get { return mPlayer.TeamId; }
        }

        public int Health
        {
            // Looks up the bridge component of the stored agent in the entity system on each read
            // and returns its current health; Aether below reads the same component.
            get { return mEntitySystem.GetComponent<IEntitySystemToGamelogicBridgeComponent>(mAgent).CurrentHealth; }
        }
        
        public AetherValue Aether
        {
            get { return mEntitySystem.GetComponent<IEntitySystemToGamelogicBridgeComponent>(mAgent).CurrentAether; }
        }

        public ulong FactionID
        {
            get { return mEntitySystem.GetComponent<FactionComponent>(mAgent).Id; }
        }
    }
}
