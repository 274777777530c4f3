/*
 * Fire takes a ulong trigger id; DoesAccept reports whether a given id is accepted.
 */
namespace RENSAREN.Core.Compability.Interfaces.Trigger
{
    public interface ITriggerableElement
    {
        void Fire(ulong triggerId);
        bool DoesAccept(ulong triggerId); 
    }

}
