using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// Skills an item offers while it lies in an inventory slot; the slotted item then executes
    /// them for its owner.
    /// </summary>
    public class InventoryItemContextSkillComponent : IInstantiableComponent
    {
        [UsedImplicitly]
        public InventoryItemContextSkillComponent ()
        {
        }

        [IgnoreInSavegame]
        public List<Activity> Skills = new List<Activity> ();

        /// <summary>
        /// The list is new; the activities are shared with the template.
        /// </summary>
        public object Instantiate ()
        {
            return new InventoryItemContextSkillComponent
            {
                Skills = Skills.ToList ()
            };
        }
    }
}
