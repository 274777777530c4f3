/*
 * Delegate type for callbacks that take no arguments and return nothing.
 */
namespace RENSAREN.Client.UserInterface.ExtensionComponents
{
    public delegate void UpdateDelegate();
}
