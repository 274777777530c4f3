/*
 * State machine component for one affliction, identified in savegames by AfflictionId. Its flags
 * and description are fixed data that savegames leave out. Instantiate builds the per-entity copy
 * from this template.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using ProtoBuf;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class AfflictionStateComponent : StateComponent
    {
        [SavegameComponentId]
        public int AfflictionId { get; set; }

        [IgnoreInSavegame]
        public bool IsPermanent { get; set; }

        [UsedImplicitly]
        public AfflictionStateComponent()
        {
        }


        /// <summary>
        /// VisibleInUI and IsBad default to true and Description to an empty string when the
        /// definition does not set them.
        /// </summary>
        [IgnoreInSavegame]
        public bool VisibleInUI { get; set; } = true;

        [IgnoreInSavegame]
        public bool IsBad { get; set; } = true;

        [IgnoreInSavegame]
        public string Description { get; set; } = "";

        public override object Instantiate()
        {
            // The copy holds the same States reference as the template, while Transitions becomes
            // a new array, so replacing entries in the copy's array leaves the template unchanged.
            return new AfflictionStateComponent
            {
                States = States ?? null,
                Transitions = Transitions != null ? Transitions.ToArray() : null,
                InitialStateId = InitialStateId,
                AfflictionId = AfflictionId,
                IsPermanent = IsPermanent,
                VisibleInUI = VisibleInUI,
                Description = Description,
                IsBad = IsBad
            };
        }
    }
}
