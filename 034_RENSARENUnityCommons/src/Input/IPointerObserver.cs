/*
 * Receives pointer positions, each passed to Update as a Vector2D.
 */
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.UnityCommons.Input
{
    public interface IPointerObserver
    {
        void Update(Vector2D newPointerPosition);
    }
}
