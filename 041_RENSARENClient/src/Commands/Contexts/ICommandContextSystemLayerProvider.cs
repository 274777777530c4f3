/*
 * Exposes one ISystemLayer to command contexts through a read-only property.
 */
namespace RENSAREN.Client.Commands.Contexts
{
    public interface ICommandContextSystemLayerProvider
    {
        ISystemLayer SystemLayer { get; }
    }
}
