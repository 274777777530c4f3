/*
 * Holds the skill ids an entity starts with, marked IgnoreInSavegame. Instantiate gives each copy
 * its own list through ToList, so editing one component's skills never changes another's.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class StartSkillsComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        public List<int> Skills { get; set; } = new List<int> ();

        [UsedImplicitly]
        public StartSkillsComponent ()
        {
        }

        public object Instantiate ()
        {
            return new StartSkillsComponent
            {
                Skills = Skills.ToList ()
            };
        }
    }
}
