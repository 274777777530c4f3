/*
 * Read-only cover data: an integer CoverId, an integer Significance and a float CTHPenalty.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public interface ICover
    {
        int Significance { get; }

        int CoverId { get; }

        float CTHPenalty { get; }
    }
}
