/*
 * Hands out loggers, looked up either by Type or by name string.
 */
using System;
using TormeTo.Networking.LowLevel;
namespace TormeTo.Logging
{
	public interface ILogManager
	{
		ILogger GetLoggerByType(Type type);
		ILogger GetLogger(string p);
	}
}
