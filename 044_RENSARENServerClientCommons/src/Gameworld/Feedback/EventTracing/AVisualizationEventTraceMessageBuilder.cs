using System.Text;
using RENSAREN.Core.Compability.Interfaces.Logging;

namespace RENSAREN.ServerClientCommons.Gameworld.Feedback.EventTracing
{
    /// <summary>
    /// Base class of a @e VisualizationEvent @e TraceMessageBuilder.
    /// </summary>
    public abstract class AVisualizationEventTraceMessageBuilder
    {
        /// <summary>
        /// This is printed as the header line of every trace message. It is fixed per subclass
        /// through the base constructor.
        /// </summary>
        private readonly string mDescription;

        /// <summary>
        /// Initializes a new instance of the <see cref="AVisualizationEventTraceMessageBuilder"/> class..
        /// </summary>
        /// <param name="description">The description of the event.</param>
        protected AVisualizationEventTraceMessageBuilder(string description)
        {
            this.mDescription = description;
        }

        /// <summary>
        /// Creates the log message based on the specific event.
        /// </summary>
        /// <returns>The log message.</returns>
        public LogMessage ToLogMessage()
        {
            var stringBuilder = new StringBuilder();
            // The leading newline starts the block on a fresh line, so a multi-line trace reads as
            // its own section below the log prefix.
            stringBuilder.AppendLine();
            // Example output header for the start event: a blank line, then "* Start gameworld".
            stringBuilder.Append("* ");
            stringBuilder.AppendLine(this.mDescription);
            // The subclass appends its details after the header, so its lines always come below
            // the description.
            AppendInfoTo(stringBuilder);
            // The string converts to LogMessage through LogMessage's explicit conversion.
            return (LogMessage)stringBuilder.ToString();
        }

        /// <summary>
        /// Appends specific information of the event to the <see cref="StringBuilder"/>.
        /// </summary>
        /// <param name="stringBuilder">The string builder.</param>
        protected abstract void AppendInfoTo(StringBuilder stringBuilder);
    }
}
