/*
 * Mutable height limits (minimum obstacle height, maximum up, maximum down and start), plus two
 * predicates that each take a single height value.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation
{
    public interface IVincibleHeights
    {
        float MinObstacleHeight { get; set; }
        float MaxUp { get; set; }
        float MaxDown { get; set; }
        float Start { get; set; }
        bool Fullfills(float value);
        bool IsHeightToOvercome(float value);
    }
}
