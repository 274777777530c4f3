/*
 * Pairs one IPlayer with an integer ID. Only the one-argument constructor can assign the player,
 * while ID can be set freely. The parameterless constructor leaves the player null and ID zero.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace RENSAREN.ServerClientCommons.Interfaces.Matchmaking
{
    public class Team
    {
        private IPlayer player;
        private int id;

        public IPlayer Player
        {
            get => player;
            private set => player = value;
        }

        public int ID
        {
            get => id;
            set => id = value;
        }

        [UsedImplicitly]
        public Team() { }

        public Team(IPlayer player)
        {
            Player = player;
        }
    }
}
