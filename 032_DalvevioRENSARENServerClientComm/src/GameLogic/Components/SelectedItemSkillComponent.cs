using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// The skills an item gives its owner while it is the selected item, and the one of them used
    /// by default. Skills are left out of savegames, so after loading they come from the template
    /// copy.
    /// </summary>
    public class SelectedItemSkillComponent : IInstantiableComponent
    {
        [UsedImplicitly]
        public SelectedItemSkillComponent ()
        {
        }

        [IgnoreInSavegame]
        public List<int> Skills = new List<int> ();

        /// <summary>
        /// 0 means the item has no default skill.
        /// </summary>
        [IgnoreInSavegame]
        public int DefaultSkill;

        public object Instantiate ()
        {
            return new SelectedItemSkillComponent
            {
                Skills = Skills.ToList (),
                DefaultSkill = DefaultSkill
            };
        }
    }
}
