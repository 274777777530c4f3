
/*
 * Pairs a stance Id with the ChangeCost that ActionPointEvaluator deducts from movement range when
 * a change to it is pending.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    public class Stance
    {
        public int ChangeCost;

        public int Id;
    }
}
