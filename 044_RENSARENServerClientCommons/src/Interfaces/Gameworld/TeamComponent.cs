/*
 * Holds a team number for an entity, fixed at construction.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public class TeamComponent
    {
        public int TeamID { get; private set; }

        public TeamComponent(int teamID)
        {
            TeamID = teamID;
        }
    }
}
