/*
 * Hooks for debug menu modules: start, update, window GUI, open.
 */
namespace RENSAREN.Client.Debugging.Modules
{
    public interface IDebugMenuModule
    {
        void Start();

        void Update();

        void OnWindowGui();

        void OnOpen();
    }
}
