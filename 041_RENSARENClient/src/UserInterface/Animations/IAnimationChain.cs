/*
 * Accepts animation bindings through Add and exposes an update dispatcher along with a settable,
 * untyped context object.
 */
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.UserInterface.Animations
{
    public interface IAnimationChain
    {
        void Add(IAnimationBinding binding);
        IUpdateDispatcher UpdateDispatcher { get; }
        object Context { get; set; }
    }
}
