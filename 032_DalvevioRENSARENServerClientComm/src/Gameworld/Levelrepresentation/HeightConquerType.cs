/*
 * How a height difference is overcome; Default is zero and Ladder is one.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation
{
    public enum HeightConquerType : int
    {
        Default = 0,
        Ladder = 1,
    }
}
