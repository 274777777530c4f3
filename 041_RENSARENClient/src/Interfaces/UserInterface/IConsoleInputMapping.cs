/*
 * Raises an event when input asks to toggle the console.
 */
using System;

namespace RENSAREN.Client.Interfaces.UserInterface
{
    public interface IConsoleInputMapping
    {
        event EventHandler OnToggleConsole;
    }
}
