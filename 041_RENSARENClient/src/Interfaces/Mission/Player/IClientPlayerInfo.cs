/*
 * A read-only view of one match participant: name, numeric id, account hash, metagameplay data and
 * flags for opponent and human player; only MatchType has a setter.
 */
using System;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.Interfaces.Mission.Player
{
    public interface IClientPlayerInfo
    {
        string Name { get; }
        ulong ID { get; }
        IAccountMetagameplayData AccountMetagameplayData { get; }
        bool IsOpponent { get; }
        string AvatarIcon { get; }
        MatchType MatchType { get; set; }
        bool IsHumanPlayer { get; }
        Guid AccountHash { get; }
    }
}
