/*
 * Snapshot of trigger system state: per-trigger snapshots plus string identifiers of removed
 * triggers, with both lists starting empty rather than null.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public class TriggerSystemSnapshot
    {
        [UsedImplicitly]
        public List<TriggerSnapshot> States { get; set; } = new List<TriggerSnapshot>();

        [UsedImplicitly]
        public List<string> RemovedTriggers { get; set; } = new List<string>();
    }
}
