/*
 * Exposes a single OnToggleConsole event for the console toggle input.
 */
using System;

namespace RENSAREN.Client.UserInterface
{
	public interface IConsoleInputMapping
	{
		event EventHandler OnToggleConsole;
	}
}
