/*
 * Ordered list of slot assignments, each pairing a player with an optional agent, plus a factory
 * for a default six-slot order alternating two players.
 */
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public class SlotAssigmentInformation
    {
        #region Fields

        /// <summary>
        /// Private copy of the assignments passed to the constructor.
        /// </summary>
        private readonly List<SlotAssignment> mAssignments;

        #endregion

        #region Properties

        /// <summary>
        /// Hands out the internal list typed only as a sequence, in the order it was given.
        /// </summary>
        public IEnumerable<SlotAssignment> Assignments { get { return mAssignments; } }

        #endregion

        #region Helper Methods

        public SlotAssigmentInformation(IEnumerable<SlotAssignment> assignments)
        {
            // ToList copies the input, so later changes to the caller's collection do not show
            // here; a null argument makes ToList throw ArgumentNullException.
            mAssignments = assignments.ToList();
        }

        /// <summary>
        /// Gets the default slot assignment: 1 2 1 2 1 2
        /// </summary>
        public static SlotAssigmentInformation GetDefaultSlotAssignment(int player1, int player2)
        {
            // Six slots alternating players, with Agent left null: for player1=7 and player2=9 the
            // order is 7, 9, 7, 9, 7, 9.
            return new SlotAssigmentInformation (new[]
                                                     {
                                                         new SlotAssignment {Player = player1}, 
                                                         new SlotAssignment {Player = player2},
                                                         new SlotAssignment {Player = player1},
                                                         new SlotAssignment {Player = player2},
                                                         new SlotAssignment {Player = player1},
                                                         new SlotAssignment {Player = player2}
                                                     });
        }

        #endregion
    }
}
