using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.Matchmaking
{
    /// <summary>
    ///     Inside <see cref="MatchConfiguration" /> we have to serialize some definition of a team.
    ///     This class is the serialized match configuration version, because we will have
    ///     other <see cref="PlayerObjects" /> at client and server.
    /// </summary>
    public class MatchConfigurationTeam
    {
        /// <summary>
        /// Stays null after the parameterless constructor, so Players then throws.
        /// </summary>
        public object[] PlayerObjects { get; private set; }
        /// <summary>
        /// Builds a new array on every read; elements that are not IPlayer throw
        /// InvalidCastException.
        /// </summary>
        public IPlayer[] Players => PlayerObjects.Select(p => (IPlayer)p).ToArray();

        public int ID { get; set; }

        [UsedImplicitly]
        public MatchConfigurationTeam()
        {
        }

        public MatchConfigurationTeam(IEnumerable<IPlayer> playerObjects)
        {
            PlayerObjects = playerObjects.Select(p => (object)p).ToArray();
        }

        public MatchConfigurationTeam(IPlayer player)
            : this(new[] { player })
        {
        }
    }
}
