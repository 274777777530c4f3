/*
 * Holds overwatch settings marked IncludeInSavegame: an activity id, armed and permanent flags,
 * whether it covers an area, and the set of cells in that area.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    [SavegameRuntimeAddedComponent]
    public class OverwatchComponent : IInstantiableComponent
    {
        [IncludeInSavegame]
        public int ActivityID { get; set; }

        [IncludeInSavegame]
        public bool Armed { get; set; }

        [IncludeInSavegame]
        public bool Permanent { get; set; }

        [IncludeInSavegame]
        public bool IsAreaOverwatch { get; set; }

        /// <summary>
        /// Typed as IEnumerable but starts as a HashSet; a value assigned from outside may be any
        /// sequence, including one with repeated cells.
        /// </summary>
        [IncludeInSavegame]
        public IEnumerable<IntVector2D> OverwatchArea { get; set; } = new HashSet<IntVector2D>();

        [UsedImplicitly]
        public OverwatchComponent ()
        {
        }

        /// <summary>
        /// Repeated cells collapse into one in the copy's set; a null OverwatchArea makes the
        /// HashSet constructor throw ArgumentNullException.
        /// </summary>
        public object Instantiate ()
        {
            // OverwatchArea is copied into a new set, so the copy does not share it.
            return new OverwatchComponent
            {
                ActivityID = ActivityID,
                Armed = Armed,
                Permanent = Permanent,
                IsAreaOverwatch = IsAreaOverwatch,
                OverwatchArea = new HashSet<IntVector2D>(OverwatchArea)
            };
        }
    }
}
