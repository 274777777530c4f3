using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    using VisualGameworld;
    /// <summary>
    /// Represents the most basic blueprint to access the games contents. ( from server or client )
    /// </summary>
    public interface IStaticGameData
    {
        #region properties
        /// <summary>
        /// Static content collections shared by the server and the client.
        /// </summary>
        ICoreCollection Cores { get; }
        ICharacterCollection Characters { get; }
        IAetherShellCollection AetherShells { get; }
        IMatchRewardCollection MatchRewards { get; }
        ISkinCollection Skins { get; }
        /// <summary>
        /// Maps are a plain sequence with no lookup by id.
        /// </summary>
        IEnumerable<IMapPresentationData> Maps { get; }
        #endregion
    }
}
