/*
 * Holds affliction state components taken from a composite and looks them up by AfflictionId. The
 * constructor copies them into an array once, and both the indexer and TryGet scan that array for
 * the first match, so with duplicate ids the earlier component wins.
 */
using Dalvevio.Core.Compatibility;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using System;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    public class AfflictionData : IAfflictionsData
    {
        private readonly AfflictionStateComponent[] mAfflictionStates;

        public AfflictionData(IComposite data)
        {
            mAfflictionStates = data.GetComponents<AfflictionStateComponent>().ToArray();
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException naming the id and its short property name when no
        /// component matches.
        /// </summary>
        public AfflictionStateComponent this[int id]
        {
            get
            {
                var value = mAfflictionStates.FirstOrDefault(a => a.AfflictionId == id);
                if (value == null)
                    throw new ArgumentOutOfRangeException($"Affliction with ID {id} {GameLogicIDs.GetShortPropertyName(id)} not found.");

                return value;
            }
        }

        /// <summary>
        /// Returns false with a null out value when no component has the id.
        /// </summary>
        public bool TryGet(int id, out AfflictionStateComponent afflictionStateComponent)
        {
            afflictionStateComponent = mAfflictionStates.FirstOrDefault(a => a.AfflictionId == id);
            return afflictionStateComponent != null;
        }
    }
}
