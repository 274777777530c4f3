/*
 * Holds only the icon path used to display an item.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions
{
    public class DisplayConfiguration
    {
        public string IconPath { get; set; }
    }
}
