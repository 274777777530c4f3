/*
 * Attaches an Intel string with a Priority to a ScoutStateID; the savegame skips all three, and
 * Instantiate copies all three.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Coverage;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components
{
    [IgnoreForCoverage]
    public class ScoutStateIntelComponent : IInstantiableComponent
    {
        /// <summary>
        /// Defaults to 0, as Priority does; Intel defaults to null.
        /// </summary>
        [IgnoreInSavegame] public int ScoutStateID { get; set; }
        [IgnoreInSavegame] public int Priority { get; set; }
        [IgnoreInSavegame] public string Intel { get; set; }

        public object Instantiate()
        {
            return new ScoutStateIntelComponent
            {
                ScoutStateID = ScoutStateID,
                Intel = Intel,
                Priority = Priority
            };
        }
    }
}
