/*
 * Event wrapping a perception result, with a ToString that renders it as a multi-line report for
 * logging.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    using System.Linq;
    using System.Text;
    using Dalvevio.Events;
    using Gameworld.Turnbased;

    public class DetectionUpdateEvent : IEvent {
        public PerceptionResult PerceptionResult;

        /// <inheritdoc />
        public override string ToString() {
            var builder = new StringBuilder();

            builder.AppendLine(string.Format("{0}", typeof(DetectionUpdateEvent).Name));

            // Writes one block per changed entity: the entity line, then the far-appearing,
            // near-appearing and disappearing agents, each comma-joined; an empty list leaves
            // nothing after the colon. PerceptionResult must be set before logging.
            foreach (var changes in this.PerceptionResult.Changes) {
                builder.AppendLine(string.Format("- Changes: {0}", changes.Entity));
                builder.AppendLine(string.Format("-- AppearingAgentsFar: {0}", string.Join(", ", changes.AppearingAgentsFar.Select(a => a.ToString()).ToArray())));
                builder.AppendLine(string.Format("-- AppearingAgentsNear: {0}", string.Join(", ", changes.AppearingAgentsNear.Select(a => a.ToString()).ToArray())));
                builder.AppendLine(string.Format("-- DisappearingAgents: {0}", string.Join(", ", changes.DisappearingAgents.Select(a => a.ToString()).ToArray())));
                    
            }
                
            return builder.ToString();
        }
    }
}
