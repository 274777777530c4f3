/*
 * Holds one activity identifier as an unsigned 64-bit value.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger
{
    public class OnDeathActivity
    {
        public ulong ActivityId { get; set; }
    }
}
