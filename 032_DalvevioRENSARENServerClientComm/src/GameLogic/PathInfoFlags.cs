/*
 * Path display settings; both options start enabled.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public class PathInfoFlags
    {
        public bool Enabled { get; set; } = true;

        public bool DrawPathToRootPosition { get; set; } = true;
    }
}
