/*
 * Plain settable data for a EULA window: a trigger id, a EULA index, the available EULA strings
 * and the window controller.
 */
namespace RENSAREN.Client.Interfaces.Metagameplay
{
    public class EulaWindowData
    {
        public ulong TriggerId { get; set; }
        public int EulaIndex { get; set; }
        public string[] AvailableEulas { get; set; }
        public IDynamicWindowController WindowController { get; set; }
    }
}
