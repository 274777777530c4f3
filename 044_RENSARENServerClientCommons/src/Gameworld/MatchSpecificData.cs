/*
 * Assembles the per-match setup for a two-sided turn-based match: the turn slot order, the turn
 * time, the core and character spawn triggers, the temporary loadouts and the debriefing trigger
 * id. Nearly every public method branches on IsScripted, which holds when exactly one human player
 * has match type Scripted. Otherwise the code falls back to a fixed alternating six-slot layout.
 * Scripted mission data is looked up again from static data by the configured mission id on every
 * access, because the class keeps only its three constructor fields. The first and last entries of
 * the player collection serve as the two sides throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Matchmaking;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Trigger;
using RENSAREN.ServerClientCommons.Interfaces.Trigger.Events;
using Math = RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.ScriptedMissions;
using RENSAREN.ServerClientCommons.Metagameplay;
using RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Mission;

namespace RENSAREN.ServerClientCommons.Gameworld
{
    public class MatchSpecificData : IMatchSpecificData
    {
        private readonly MatchConfiguration mConfiguration;
        private readonly IStaticData mStaticData;
        private readonly IPlayerInfoCollection mPlayerInfoCollection;

        public MatchSpecificData(MatchConfiguration configuration, IStaticData staticData, IPlayerInfoCollection playerInfoCollection)
        {
            mConfiguration = configuration;
            mStaticData = staticData;
            mPlayerInfoCollection = playerInfoCollection;
        }

        /// <summary>
        /// Both branches are lazy, so each enumeration builds new DefaultTurnSlot objects rather
        /// than returning stored ones.
        /// </summary>
        public IEnumerable<IManagedTurnSlot> GetTurnSlots()
        {
            return IsScripted ? ScriptedTurnSlots : DefaultSlots;
        }

        /// <summary>
        /// The player id must match exactly one entry, because SingleOrDefault throws on duplicates
        /// and a missing entry throws below. Only Ranked, Unranked and FriendlyChallenge return the
        /// caller's value unchanged.
        /// </summary>
        public float GetTurnTime(float turnTimeInSeconds, ulong playerId)
        {
            var ownPlayer = mPlayerInfoCollection.SingleOrDefault(a => a.ID == playerId);
            if (ownPlayer == null)
                throw new InvalidOperationException("MatchSpecificData.GetTurnTime(): Own Player was not found in PlayerInfoCollection!");
            switch (ownPlayer.MatchType)
            {
                case MatchType.Ranked:
                case MatchType.Unranked:
                case MatchType.FriendlyChallenge:
                    return turnTimeInSeconds;
                case MatchType.VsArtificialIntelligence:
                    // The AI level is picked from the first player's AI Elo score, not from the
                    // player matching playerId, so both sides get the same turn time.
                    return AILevelSelector.Instance.GetAILevel(FirstPlayer.AccountMetagameplayData.AiEloScore).TurnTimeInSeconds;
                case MatchType.Scripted:
                    // This lookup uses FirstOrDefault, so an unknown mission id surfaces as the
                    // ArgumentException below instead of an exception from Single.
                    var missionData = ScriptedMissionData;
                    if (missionData == null)
                        throw new ArgumentException("Scripted ID not recognized!");
                    return missionData.TurnTimeInSeconds;
                default:
                    throw new System.ComponentModel.InvalidEnumArgumentException("MatchType not recognized!");
            }
        }

        /// <summary>
        /// Returns null when no mission carries the configured id, and the first match when several
        /// do.
        /// </summary>
        private IScriptedMissionDefinition ScriptedMissionData
        {
            get { return mStaticData.Globals.ScriptedMissionData.ScriptedMissions.FirstOrDefaultAotCompatible(a => (a.Identifier == mConfiguration.ScriptedMissionId)); }
        }

        /// <summary>
        /// Yields exactly two core spawn triggers, first player then last player, each firing
        /// immediately. Outside scripted matches only the second side gets a modifier, the starting
        /// aether bonus.
        /// </summary>
        public IEnumerable<ITrigger> GetCoreTriggers(ITriggerFactory triggerFactory)
        {
            yield return triggerFactory.CreateCoreSpawnTrigger(ImmediateTriggerEvent.Instance, FirstPlayer.ID, FirstPlayer.CoreSpawnInfo, FirstCoreModifiers);
            yield return triggerFactory.CreateCoreSpawnTrigger(ImmediateTriggerEvent.Instance, SecondPlayer.ID, SecondPlayer.CoreSpawnInfo, SecondCoreModifiers);
        }

        /// <summary>
        /// IsScripted is evaluated on the stored collection, but the loadouts are pushed onto the
        /// first and last entries of the collection passed in. Each team preset is optional, and a
        /// null preset leaves that side's loadout untouched.
        /// </summary>
        public void SetupMetaGameplay(IPlayerInfoCollection playerInfos)
        {
            if (!IsScripted)
                return;

            if (CurrentScriptedMission.FirstTeamLoadoutPreset != null)
            {
                playerInfos.First().MetaGameplay.PushTemporaryLoadout(new TemporaryLoadoutController(CurrentScriptedMission.FirstTeamLoadoutPreset.ToLoadout()));
            }
            if (CurrentScriptedMission.SecondTeamLoadoutPreset != null)
            {
                playerInfos.LastAotCompatible().MetaGameplay.PushTemporaryLoadout(new TemporaryLoadoutController(CurrentScriptedMission.SecondTeamLoadoutPreset.ToLoadout()));
            }
        }

        /// <summary>
        /// Null for unscripted matches; otherwise the mission's configured trigger id, which may
        /// itself be null.
        /// </summary>
        public ulong? GetTriggerIdForDebriefing()
        {
            return !IsScripted ? null : ScriptedMissionData.FiredTriggerAfterWinningDebriefing;
        }

        /// <summary>
        /// Yields one immediate character spawn trigger for each non-core initial spawn event,
        /// ordered by turn slot id. The event's TurnSlotId is used as an index into the mission's
        /// turn slots, so it must lie between 0 and the slot count minus one.
        /// </summary>
        public IEnumerable<ITrigger> GetInitialTriggers(ITriggerFactory triggerFactory)
        {
            if (!IsScripted)
                yield break;

            foreach (var currentSpawnEvent in CharacterSpawnEvents)
            {
                var turnSlot = GetTurnSlotForSpawnEvent(currentSpawnEvent);
                var player = GetPlayerForPredefinedSlot(turnSlot);
                // The spawn facing is taken from the owning player's core spawn info, so
                // characters face the same way as their team's core.
                var spawnInfo = GetSpawnInfoForSpawnEvent(currentSpawnEvent, player);

                var spawnModifiers = GetSpawnModifiersForSpawnEvent(currentSpawnEvent);

                // This context is built independently of the one inside the slot returned by
                // GetTurnSlots, although both wrap the same command data.
                var turnSlotContext = GetVisualScriptedMissionContextForTurnSlot(turnSlot);

                yield return triggerFactory.CreateCharacterSpawnTrigger(ImmediateTriggerEvent.Instance, player.ID, spawnInfo, spawnModifiers, turnSlotContext, currentSpawnEvent.TurnSlotId);
            }
        }

        /// <summary>
        /// Exactly one human is required: with two humans, or with no humans, the match counts as
        /// unscripted even when the match type is Scripted.
        /// </summary>
        private bool IsScripted
        {
            get
            {
                var noneAIPlayer = mPlayerInfoCollection.Where(a => a.IsHumanPlayer);
                return ((noneAIPlayer.Count() == 1 && (noneAIPlayer.First().MatchType == MatchType.Scripted)));
            }
        }

        /// <summary>
        /// The players are chosen by position, so the collection order decides who owns the even
        /// default slots and who receives the PvP aether bonus. First throws on an empty
        /// collection.
        /// </summary>
        private IPlayerInfo FirstPlayer
        {
            get { return mPlayerInfoCollection.First(); }
        }

        private IPlayerInfo SecondPlayer
        {
            get { return mPlayerInfoCollection.LastAotCompatible(); }
        }

        /// <summary>
        /// Unlike ScriptedMissionData, Single throws when zero missions, or more than one, share
        /// the configured id.
        /// </summary>
        private IScriptedMissionDefinition CurrentScriptedMission
        {
            get { return mStaticData.Globals.ScriptedMissionData.ScriptedMissions.Single(c => (c.Identifier == mConfiguration.ScriptedMissionId)); }
        }

        private IEnumerable<IManagedTurnSlot> ScriptedTurnSlots
        {
            get { return ScriptedSlotIndices.Select(CreateTurnSlotForScriptedSlotIndex).Cast<IManagedTurnSlot>(); }
        }

        /// <summary>
        /// For a mission with 4 turn slots this yields 0, 1, 2, 3, and each index is also used as
        /// the slot's index.
        /// </summary>
        private IEnumerable<int> ScriptedSlotIndices
        {
            get
            {
                return Enumerable.Range(0, CurrentScriptedMission.TurnSlots.Count());
            }
        }

        /// <summary>
        /// Core events are excluded because the cores are spawned separately through
        /// GetCoreTriggers.
        /// </summary>
        private IEnumerable<IScriptedMissionInitialSpawnEvent> CharacterSpawnEvents
        {
            get { return CurrentScriptedMission.InitialSpawnEvents.Where(e => !e.Character.IsCore).OrderByAotCompatible(c => c.TurnSlotId); }
        }

        /// <summary>
        /// With no scripted preset the first side spawns its core without modifiers.
        /// </summary>
        private IEnumerable<IAgentSpawnModifier> FirstCoreModifiers
        {
            get
            {
                if (IsScripted &&
                    CurrentScriptedMission.FirstTeamLoadoutPreset != null)
                    return GetCoreModifiersForLoadout(CurrentScriptedMission.FirstTeamLoadoutPreset);
                return new IAgentSpawnModifier[0];
            }
        }

        private IEnumerable<IAgentSpawnModifier> SecondCoreModifiers
        {
            get
            {
                if (IsScripted &&
                    CurrentScriptedMission.SecondTeamLoadoutPreset != null)
                    return GetCoreModifiersForLoadout(CurrentScriptedMission.SecondTeamLoadoutPreset);
                // Reached both in unscripted matches and in scripted missions with no second team
                // preset.
                return GetCoreModifiersForPvPLoadout();
            }
        }
        /// <summary>
        /// The bonus amount comes from global mission data, and the list always holds this single
        /// modifier.
        /// </summary>
        private IEnumerable<IAgentSpawnModifier> GetCoreModifiersForPvPLoadout()
        {
            var modifiers = new List<IAgentSpawnModifier>()
            {
                new AetherAdditionSpawnModifier(mStaticData.Globals.MissionData.SecondPlayerStartingAetherBonus)
            };
            return modifiers;
        }

        /// <summary>
        /// Three rounds of alternation give indices 0 to 5: the first player on 0, 2 and 4, and the
        /// second player on 1, 3 and 5.
        /// </summary>
        private IEnumerable<IManagedTurnSlot> DefaultSlots
        {
            get
            {
                yield return new DefaultTurnSlot(FirstPlayer, 0);
                yield return new DefaultTurnSlot(SecondPlayer, 1);

                yield return new DefaultTurnSlot(FirstPlayer, 2);
                yield return new DefaultTurnSlot(SecondPlayer, 3);

                yield return new DefaultTurnSlot(FirstPlayer, 4);
                yield return new DefaultTurnSlot(SecondPlayer, 5);
            }
        }

        /// <summary>
        /// The owning player is resolved from the scripted slot's team id. The slot carries
        /// predefined commands from that slot's command data, wrapped with a NullTriggerable.
        /// </summary>
        private DefaultTurnSlot CreateTurnSlotForScriptedSlotIndex(int slotIndex)
        {
            var scriptedSlot = CurrentScriptedMission.TurnSlots.ElementAt(slotIndex);
            var slot = new DefaultTurnSlot(GetPlayerForPredefinedSlot(scriptedSlot), slotIndex,
                new ScriptedTurnSlotContext(new PredefinedCommands(new RENSAREN.Content.Utilities.NullTriggerable(),scriptedSlot.CommandData)));
            return slot;
        }

        /// <summary>
        /// Exactly one player must have the slot's team id; Single throws when none or several do.
        /// </summary>
        private IPlayerInfo GetPlayerForPredefinedSlot(IScriptedTurnSlot slot)
        {
            return mPlayerInfoCollection.Single(p => p.TeamID == slot.TeamId);
        }

        private ITurnSlotContext GetVisualScriptedMissionContextForTurnSlot(IScriptedTurnSlot scriptedTurnSlot)
        {
            return new ScriptedTurnSlotContext(new PredefinedCommands(new RENSAREN.Content.Utilities.NullTriggerable(),scriptedTurnSlot.CommandData));
        }

        /// <summary>
        /// The agent id is cast to int and the position to IntVector2D; the skin id is passed
        /// through unchanged.
        /// </summary>
        private SpawnInfo GetSpawnInfoForSpawnEvent(IScriptedMissionInitialSpawnEvent currentSpawnEvent, IPlayerInfo player)
        {
            return new SpawnInfo((int)currentSpawnEvent.Character.AgentId, (IntVector2D)currentSpawnEvent.Position, player.CoreSpawnInfo.ViewDirection, currentSpawnEvent.Character.SkinId);
        }

        private IScriptedTurnSlot GetTurnSlotForSpawnEvent(IScriptedMissionInitialSpawnEvent currentSpawnEvent)
        {
            return CurrentScriptedMission.TurnSlots.ElementAt(currentSpawnEvent.TurnSlotId);
        }

        /// <summary>
        /// Yields health then aether taken from the preset's ship, while character spawns read them
        /// from the character instead.
        /// </summary>
        private IEnumerable<IAgentSpawnModifier> GetCoreModifiersForLoadout(IScriptedLoadoutPreset loadout)
        {
            yield return new HealthSpawnModifier(loadout.Ship.Health);
            yield return new AetherSpawnModifier(loadout.Ship.Aether);
        }

        private IEnumerable<IAgentSpawnModifier> GetSpawnModifiersForSpawnEvent(IScriptedMissionInitialSpawnEvent spawnEvent)
        {
            yield return new HealthSpawnModifier(spawnEvent.Character.Health);
            yield return new AetherSpawnModifier(spawnEvent.Character.Aether);
        }
    }
}
