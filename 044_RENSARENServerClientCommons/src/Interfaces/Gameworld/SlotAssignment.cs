/*
 * One slot's owner: a player number and an optional agent.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public class SlotAssignment
    {
        #region Properties

        public int Player { get; set; }
        public int? Agent { get; set; }

        #endregion
    }
}
