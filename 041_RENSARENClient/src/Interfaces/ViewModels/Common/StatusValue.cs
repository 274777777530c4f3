/*
 * Settable record of one status to display, with no logic; Color is the shared gameworld type, not
 * Unity's.
 */
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Interfaces.ViewModels.Common
{
    public class StatusValue
    {
        public string Value { get; set; }
        public string Name { get; set; }
        public Color Color { get; set; }
        public float Strength { get; set; }
        public string IconName { get; set; }
    }
}
