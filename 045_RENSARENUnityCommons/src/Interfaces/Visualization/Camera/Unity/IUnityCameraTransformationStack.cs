/*
 * A stack of camera transformations with push, pop and clear.
 */
namespace RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity
{
    public interface IUnityCameraTransformationStack
    {
        void Push();
        void Pop();
        void Clear();
    }
}
