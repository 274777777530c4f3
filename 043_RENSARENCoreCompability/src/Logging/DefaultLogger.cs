/*
 * ILogger that writes each message's ToString to the console through ConsoleUtilities, using one
 * color per level: red for error, yellow for warning, white for info, gray for debug and dark red
 * for fatal.
 */
using RENSAREN.Core.Compability.Interfaces.Logging;
using RENSAREN.Core.Compability.Utilities;

namespace RENSAREN.Core.Compability.Logging
{
	public class DefaultLogger : ILogger
	{
		public bool IsEnabled { get; set; }

		/// <summary>
		/// Starts enabled, so output appears until IsEnabled is cleared.
		/// </summary>
		public DefaultLogger()
		{
			IsEnabled = true;
		}
		public void Error(LogMessage message)
		{
			if (IsEnabled)
			{
				ConsoleUtilities.WriteLineColored(System.ConsoleColor.Red, message.ToString());
			}
		}

		public void Warning(LogMessage message)
		{
			if (IsEnabled)
			{
				ConsoleUtilities.WriteLineColored(System.ConsoleColor.Yellow, message.ToString());
			}
		}

		public void Info(LogMessage message)
		{
			if (IsEnabled)
			{
                ConsoleUtilities.WriteLineColored(System.ConsoleColor.White, message.ToString());
			}
		}

		public void Debug(LogMessage message)
		{
			if (IsEnabled)
			{
                ConsoleUtilities.WriteLineColored(System.ConsoleColor.Gray, message.ToString());
			}
		}

		public void Fatal(LogMessage message)
		{
            // Fatal skips the IsEnabled check, so it prints even while logging is disabled.
            ConsoleUtilities.WriteLineColored(System.ConsoleColor.DarkRed, message.ToString());
		}
	}
}
