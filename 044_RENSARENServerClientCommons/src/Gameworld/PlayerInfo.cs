/*
 * Holds one player's match setup: ID, name, team, core spawn, characters, shell IDs, human flag,
 * league points, match type and account data. These are all fixed by the constructor and have
 * private setters. MetaGameplay is the one property callers can replace later. ToString flattens
 * the record into a single log-friendly line.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.DataMining.Interfaces;
using Dalvevio.Shop.Shared;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

using System.Globalization;
using RENSAREN.ServerClientCommons.Metagameplay;

using System;

namespace RENSAREN.ServerClientCommons.Gameworld
{

    [Obsolete("Replace with Contents of MatchConfig (TK)")]
    public class PlayerInfo : IPlayerInfo
    {
        public int LeaguePoints { get; private set; }
		
        public MatchType MatchType { get; private set; }
        
        public string Name { get; private set; }

        public ulong ID { get; private set; }

        public int TeamID { get; private set; }

        public SpawnInfo CoreSpawnInfo { get; private set; }

        public IEnumerable<ICharacterInfo> Characters { get; private set; }

        public IEnumerable<int> AetherShellIds { get; private set; }

        public bool IsHumanPlayer { get; private set; }

        public IAccountMetagameplayData AccountMetagameplayData { get; private set; }
		
		/// <summary>
		/// This is the only publicly settable property, so the metagameplay controller can be
		/// swapped after the player record exists.
		/// </summary>
		public IMetaMissionGameplayController MetaGameplay { get; set; }

        public PlayerInfo(ulong id, string name, int teamID, SpawnInfo coreSpawnInfo, IEnumerable<ICharacterInfo> characters, IEnumerable<int> aetherShellIds, bool isHumanPlayer, 
                            int leaguePoints, MatchType matchType, IAccountMetagameplayData accountMetagameplayData)
        {
            Name = name;
            AetherShellIds = aetherShellIds;
            IsHumanPlayer = isHumanPlayer;
            Characters = characters;
            ID = id;
            TeamID = teamID;
            CoreSpawnInfo = coreSpawnInfo;
            LeaguePoints = leaguePoints;
            MatchType = matchType;
            AccountMetagameplayData = accountMetagameplayData;
            // The controller starts as a NullMetaMissionGameplayController, so MetaGameplay is not
            // null until a caller assigns one.
            MetaGameplay = new NullMetaMissionGameplayController();
        }

        public override string ToString()
        {
            // Characters and AetherShellIds are enumerated anew on each call, so a null collection
            // makes this throw. Shell IDs use the invariant culture so the text does not vary by
            // locale; for example, IDs 3 and 12 render as "3,12". MatchType and
            // AccountMetagameplayData are left out of the string.
            return $"ID: {ID}, Name: {Name}, TeamID: {TeamID}, Characters: {string.Join(",", this.Characters.Select(i => $"id: {i.TemplateId}, skin: {i.SkinId}").ToArray())}, CoreSpawnInfo: {CoreSpawnInfo}, AetherShellIds: {string.Join(",", this.AetherShellIds.Select(i => i.ToString(CultureInfo.InvariantCulture)).ToArray())}, IsHuman? {IsHumanPlayer}, LeaguePoints: {LeaguePoints}";
        }
    }
}
