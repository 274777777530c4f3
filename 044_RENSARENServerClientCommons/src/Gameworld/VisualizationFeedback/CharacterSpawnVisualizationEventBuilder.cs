/*
 * Collects the parts of a character spawn visualization event through chained setters and turns
 * them into a CharacterSpawnVisualizationEvent on Build. The setters only store values in fields.
 * Build checks the agent, maps the character's skills to runtime skill data through the
 * presentation factory, and hands everything, together with the entity system given at
 * construction, to the event. All fields keep their values between Build calls except the
 * initial-spawn flag, which Build clears, so a reused builder carries over anything the caller
 * does not set again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Players;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback
{
    public class CharacterSpawnVisualizationEventBuilder : ICharacterSpawnVisualizationEventBuilder
    {
        readonly IRuntimePresentationDataFactory mRuntimePresentationDataFactory;
        readonly IEntitySystem mEntitySystem;

        Agent mAgent;
        IPlayer mPlayer;
        Vector2D mWorldPosition;
        Vector2D mViewDirection;
        ICharacterData mCharacterData;
        IEffectFeedback mEffectFeedback;
        ITurnSlotContext mContext;
        /// <summary>
        /// Nullable so that "not set" can be told apart from slot 0. Build reads .Value, so
        /// WithTurnSlot must be called first or Build throws InvalidOperationException.
        /// </summary>
        int? mSlot;
        /// <summary>
        /// Set by AsInitialSpawn and cleared by Build, so it marks only the next event built.
        /// </summary>
        bool mInitialSpawn;
        ISkinData mSkinData;

        public CharacterSpawnVisualizationEventBuilder(IRuntimePresentationDataFactory runtimePresentationDataFactory, IEntitySystem entitySystem)
        {
            mRuntimePresentationDataFactory = runtimePresentationDataFactory;
            mEntitySystem = entitySystem;
        }

        public ICharacterSpawnVisualizationEventBuilder WithAgent(Agent agent)
        {
            mAgent = agent;
            return this;
        }

        public ICharacterSpawnVisualizationEventBuilder WithPlayer(IPlayer player)
        {
            mPlayer = player;
            return this;
        }

        public ICharacterSpawnVisualizationEventBuilder WithWorldPosition(Vector2D worldPosition)
        {
            mWorldPosition = worldPosition;
            return this;
        }

        public ICharacterSpawnVisualizationEventBuilder WithTurnSlotContext(ITurnSlotContext context)
        {
            mContext = context;
            return this;
        }

        public ICharacterSpawnVisualizationEventBuilder WithTurnSlot(int predefinedSlot)
        {
            mSlot = predefinedSlot;
            return this;
        }

        public ICharacterSpawnVisualizationEventBuilder AsInitialSpawn()
        {
            mInitialSpawn = true;
            return this;
        }

        public ICharacterSpawnVisualizationEventBuilder WithSkinData(ISkinData skinData)
        {
            mSkinData = skinData;
            return this;
        }
        
        public ICharacterSpawnVisualizationEventBuilder WithViewDirection(Vector2D viewDirection)
        {
            mViewDirection = viewDirection;
            return this;
        }

        public ICharacterSpawnVisualizationEventBuilder WithCharacterData(ICharacterData characterData)
        {
            mCharacterData = characterData;
            return this;
        }

        public ICharacterSpawnVisualizationEventBuilder WithEffectFeedback(IEffectFeedback effectFeedback)
        {
            mEffectFeedback = effectFeedback;
            return this;
        }

        /// <summary>
        /// The agent is the only value checked with a message, but character data, the turn slot
        /// context and the turn slot must also be set, because Build reads them directly.
        /// </summary>
        public CharacterSpawnVisualizationEvent Build()
        {
            if (mAgent == null)
                throw new InvalidOperationException("Agent must be set first.");

            var loadout = GetLoadout();
            // ToList runs the lazy projection from GetLoadout once, creating one RuntimeSkillData
            // per skill now, so the event holds a fixed list rather than a query that would call
            // the factory again on each enumeration.
            var result = new CharacterSpawnVisualizationEvent(mEntitySystem, mAgent, mPlayer, mWorldPosition, mCharacterData, loadout.ToList(),
                mViewDirection, mEffectFeedback, mContext.PredefinedCommands, mSlot.Value, mInitialSpawn, mSkinData);
            // Resetting here means the next spawn from this shared builder is not treated as
            // initial unless AsInitialSpawn is called again. Every other field keeps its previous
            // value.
            mInitialSpawn = false;
            return result;
        }

        IEnumerable<RuntimeSkillData> GetLoadout()
        {
            // Lazy query: each skill is turned into runtime skill data by its Id, in the order of
            // the Skills collection, only when the result is enumerated.
            return mCharacterData.Skills.Select(skillData => mRuntimePresentationDataFactory.CreateRuntimeSkillData(skillData.Id));
        }
    }
}
