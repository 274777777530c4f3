/*
 * Holds one player's data for a mission, all set once by the constructor; only MatchType can be
 * reassigned afterwards. Whether the player is an opponent is worked out at construction from the
 * local player's ID, which is not itself kept.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.Mission.Player;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.Mission.Player {
    public class ClientPlayerInfo : IClientPlayerInfo {
        public int LeaguePoints { get; private set; }
        /// <summary>
        /// The only property with a public setter.
        /// </summary>
        public MatchType MatchType { get; set; }
        public string Name { get; private set; }
        public ulong ID { get; private set; }
        public int TeamID { get; private set; }
        public SpawnInfo CoreSpawnInfo { get; private set; }
        public IEnumerable<ICharacterInfo> CharacterTemplateIds { get; private set; }
        public IEnumerable<int> AetherShellIds { get; private set; }
        public bool IsHumanPlayer { get; private set; }
        public IAccountMetagameplayData AccountMetagameplayData { get; private set; }
        public string AvatarIcon { get; private set; }
        public bool IsOpponent { get; private set; }
        public Guid AccountHash { get; private set; }


        public ClientPlayerInfo(Guid accountHash, ulong id, string name, int teamID, ulong activePlayerId, SpawnInfo coreSpawnInfo, IEnumerable<ICharacterInfo> characterTemplateIds, IEnumerable<int> aetherShellIds, bool isHumanPlayer, int leaguePoints, MatchType matchType, IAccountMetagameplayData accountMetagameplayData, string avatarIcon) {
            AccountHash = accountHash;
            Name = name;
            // The sequences are stored as the references passed in, so changes to the caller's
            // collections show through here.
            AetherShellIds = aetherShellIds;
            IsHumanPlayer = isHumanPlayer;
            CharacterTemplateIds = characterTemplateIds;
            ID = id;
            TeamID = teamID;
            CoreSpawnInfo = coreSpawnInfo;
            LeaguePoints = leaguePoints;
            MatchType = matchType;
            AccountMetagameplayData = accountMetagameplayData;
            AvatarIcon = avatarIcon;
            // Opponent means any ID other than activePlayerId: with id 5 and activePlayerId 5 the
            // result is false, with id 7 it is true.
            IsOpponent = !(id == activePlayerId);
        }
    }
}
