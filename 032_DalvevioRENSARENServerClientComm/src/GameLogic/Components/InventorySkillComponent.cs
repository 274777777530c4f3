/*
 * Keeps a list of skill ids marked IgnoreInSavegame. Instantiate gives each copy its own list
 * through ToList, so adding or removing skills on one component does not reach another.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class InventorySkillComponent : IInstantiableComponent
    {
        [UsedImplicitly]
        public InventorySkillComponent ()
        {
        }

        [IgnoreInSavegame]
        public List<int> Skills = new List<int> ();

        public object Instantiate ()
        {
            return new InventorySkillComponent
            {
                Skills = Skills.ToList ()
            };
        }
    }
}
