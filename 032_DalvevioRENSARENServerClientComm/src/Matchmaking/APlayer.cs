/*
 * Abstract IPlayer base; all it adds is a settable integer ID shared by every subclass.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Matchmaking
{
    public abstract class APlayer : IPlayer
    {
        protected APlayer()
        {
        }

        public int ID { get; set; }
    }
}
