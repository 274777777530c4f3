/*
 * Component holding a list of status value ids, which savegames leave out.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class DeathCounterComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        public List<int> StatusValueIDs = new List<int>();

        public object Instantiate()
        {
            // ToList gives each copy its own list, so changes to one entity's ids do not reach the
            // template.
            return new DeathCounterComponent
            {
                StatusValueIDs = StatusValueIDs.ToList(),
            };
        }
    }
}
