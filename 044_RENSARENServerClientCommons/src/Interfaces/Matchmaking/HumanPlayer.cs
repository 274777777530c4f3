/*
 * Account-backed player slot that stores the account hash, league points and avatar icon. It
 * passes itself to the client factory and the player initializer, so those interfaces handle it
 * through their human-player calls.
 */
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Interfaces.Matchmaking
{
    public class HumanPlayer : APlayer
    {
        public string AccountHash
        {
            get;
            set;

        }
        public int LeaguePoints
        {
            get;
            set;
        }

        public override string AvatarIcon
        {
            get;
            set;
        }

        /// <summary>
        /// Hands this player, typed as HumanPlayer, to the factory so the factory chooses the
        /// human-specific client setup.
        /// </summary>
        public override void AddClient(IClientFactory clientFactory)
        {
            clientFactory.AddClient(this);
        }
        /// <summary>
        /// The teamID is passed through unchanged, so the initializer places this player on the
        /// team the caller picked.
        /// </summary>
        public override void InitLoadout(IPlayerInitializer playerInitializer, int teamID)
        {
            playerInitializer.InitPlayer(this, teamID);
        }
    }
}
