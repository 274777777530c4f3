using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using System.Linq;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Players
{
    /// <summary>
    /// Provides boht visual abd gameworld data to the core of a given player.
    /// </summary>
    public interface ICore
    {
        /// <summary>
        /// Returns the template Id for the core. This value points to the <see cref="ICoreData"/> in the database.
        /// </summary>
        int TemplateId { get; }

        /// <summary>
        /// Returns the Gameworld relevant data that can be fetched from the static database.
        /// </summary>
        ICoreData Data { get; }

        /// <summary>
        /// Provides informations how to spawn a core of this player.
        /// </summary>
        SpawnInfo SpawnInfo { get; }

        /// <summary>
        /// Provides additional data for the core's skindata
        /// </summary>
        ISkinData SkinData { get; }
    }
}
