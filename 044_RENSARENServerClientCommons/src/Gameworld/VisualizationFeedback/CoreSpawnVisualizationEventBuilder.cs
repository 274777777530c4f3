/*
 * Builds a CoreSpawnVisualizationEvent from an agent, player, position, view direction and effect
 * feedback, each set by a chained setter. Build checks the agent and derives the loadout from the
 * player's Aethershells through the presentation factory. It then passes both that loadout and the
 * raw Aethershells collection to the event, along with the entity system from construction.
 * Nothing is reset after Build, so every value stays set for the next event made with the same
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Players;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback
{
    public class CoreSpawnVisualizationEventBuilder : ICoreSpawnVisualizationEventBuilder
    {
        readonly IRuntimePresentationDataFactory mRuntimePresentationDataFactory;
        readonly IEntitySystem mEntitySystem;

        Agent mAgent;
        IPlayer mPlayer;
        Vector2D mWorldPosition;
        Vector2D mViewDirection;
        IEffectFeedback mEffectFeedback;

        public CoreSpawnVisualizationEventBuilder(IRuntimePresentationDataFactory runtimePresentationDataFactory, IEntitySystem entitySystem)
        {
            mRuntimePresentationDataFactory = runtimePresentationDataFactory;
            mEntitySystem = entitySystem;
        }

        public ICoreSpawnVisualizationEventBuilder WithAgent(Agent agent)
        {
            mAgent = agent;
            return this;
        }

        public ICoreSpawnVisualizationEventBuilder WithPlayer(IPlayer player)
        {
            mPlayer = player;
            return this;
        }

        public ICoreSpawnVisualizationEventBuilder WithWorldPosition(Vector2D worldPosition)
        {
            mWorldPosition = worldPosition;
            return this;
        }


        public ICoreSpawnVisualizationEventBuilder WithViewDirection(Vector2D viewDirection)
        {
            mViewDirection = viewDirection;
            return this;
        }

        public ICoreSpawnVisualizationEventBuilder WithEffectFeedback(IEffectFeedback effectFeedback)
        {
            mEffectFeedback = effectFeedback;
            return this;
        }

        public CoreSpawnVisualizationEvent Build()
        {
            if (mAgent == null)
                throw new InvalidOperationException("Agent must be set first.");

            var loadout = GetLoadout();
            // The player must be set as well, because both the loadout and this argument read
            // mPlayer.Aethershells, and only the agent is checked.
            return new CoreSpawnVisualizationEvent(mEntitySystem, mAgent, mPlayer, mWorldPosition, loadout, mPlayer.Aethershells, mViewDirection, mEffectFeedback);
        }

        List<RuntimeSkillData> GetLoadout()
        {
            // Built eagerly with ToList. The list has one runtime skill entry per aethershell,
            // created from its Id, in the same order as the aethershells.
            return mPlayer.Aethershells.Select(masterSpellData => mRuntimePresentationDataFactory.CreateRuntimeSkillData(masterSpellData.Id)).ToList();
        }
    }
}
