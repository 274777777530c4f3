// ReSharper disable AutoPropertyCanBeMadeGetOnly.Global
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    /// <summary>
    /// Carries one integer version number, which StaticGlobalData reads from the global data
    /// composite.
    /// </summary>
    public class VersioningInfo
    {
        #region Properties

        public int Version {get; set;}

        #endregion
    }
}
