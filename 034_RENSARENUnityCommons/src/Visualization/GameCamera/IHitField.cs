/*
 * A boolean grid indexed by x and y, with a width, height and center, initialized from physics.
 * GetFirstClosestHit searches from a cell out to maxRange.
 */
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Visualization.Utilities;

namespace RENSAREN.UnityCommons.Visualization.GameCamera
{
    public interface IHitField
    {
        bool this[int x, int y]{ get; set; }

        int Height { get; }

        int Width { get; }

        IntVector2D Center { get; }

        IntVector2D GetFirstClosestHit(int x, int y, int maxRange);

        void Initialize(IPhysics physics);
    }
}
