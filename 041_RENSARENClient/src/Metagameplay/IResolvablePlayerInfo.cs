/*
 * Describes a player by account id, character identifier, names, portrait and online, in-mission
 * and availability flags, with events that report state and data changes.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;

namespace RENSAREN.Client.Metagameplay
{
    public interface IResolvablePlayerInfo
    {
        int DataVersion { get; }
        Guid AccountId { get; }
        string CharacterIdentifier { get; }
        string CombinedName { get; }
        string PlayerName { get; }
        string PortraitPath { get; }
        bool InMission { get; }
        bool IsOnline { get; }
        bool IsAvailable { get; }
        EntityTemplate PlayerCharacterSnapshot { get; set; }

        event EventHandler StateChanged;
        void SetPlayerCharacterSnapshot( EntityTemplate playerCharacterSnapshot );
        event EventHandler DataChanged;

        bool HasBasicRENSARENInfo();
        /// <summary>
        /// Checks the stored DataVersion against a VersioningInfo; the comparison rule belongs to
        /// implementations.
        /// </summary>
        bool HasValidDataVersion( VersioningInfo versioningInfo );
        bool IsTheSame( IResolvablePlayerInfo playerInfo );
        bool IsMyPlayer();
    }
}
