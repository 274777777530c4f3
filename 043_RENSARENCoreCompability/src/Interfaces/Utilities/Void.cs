/*
 * Empty struct used as the result type where there is no value, as in IPromise<Void>; Instance
 * equals default(Void).
 */
namespace RENSAREN.Core.Compability.Interfaces.Utilities
{
    public struct Void
    {
        public static readonly Void Instance = new Void();
    }
}
