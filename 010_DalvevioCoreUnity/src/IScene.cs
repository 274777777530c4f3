/*
 * Declares a scene abstraction whose one operation loads it.
 */
namespace Dalvevio.Core.Unity
{
    public interface IScene
    {
        void Load();
    }
}
