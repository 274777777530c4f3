/*
 * Account lifecycle states: non-existing, loading, in memory, disposing.
 */
namespace RENSAREN.Client.Interfaces.APlayLibraries {
    public enum AccountState : int {
        NonExisting = 0,
        Loading = 1,
        InMemory = 2,
        Disposing = 3,
    }
}
