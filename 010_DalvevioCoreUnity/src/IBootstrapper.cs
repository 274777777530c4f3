/*
 * Resolves class services by type, rebinds them to instances or provider types, and checks
 * resolvability.
 */
namespace Dalvevio.Core.Unity
{
    public interface IBootstrapper
    {
        T Resolve<T>() where T : class;
        void Rebind<T>(T value) where T : class;
        void Rebind<TService, TProvider>() where TService : class where TProvider : TService;
        bool CanResolve<T>() where T : class;
    }
}
