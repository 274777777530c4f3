/*
 * Fetches an EnyActivity by id, either through a method or an indexer.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.GameLogic
{
    public interface IEnyActivityContainer
    {
        EnyActivity GetById ( ulong id );
        EnyActivity this[ulong id] { get; }
    }
}
