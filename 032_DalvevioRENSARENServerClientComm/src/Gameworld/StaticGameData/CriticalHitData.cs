/*
 * Holds critical hit definitions from a composite and looks them up by Id with a linear scan, so
 * with duplicate ids the first one wins.
 */
using Dalvevio.Core.Compatibility;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using System;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    public class CriticalHitData : ICriticalHitData
    {
        private readonly CriticalHit[] mCriticalHits;

        public CriticalHitData(IComposite data)
        {
            mCriticalHits = data.GetComponents<CriticalHit>().ToArray();
        }

        public CriticalHit this[int id]
        {
            get
            {
                // No match throws ArgumentOutOfRangeException naming the id; there is no
                // non-throwing lookup here.
                var value = mCriticalHits.FirstOrDefault(a => a.Id == id);
                if (value == null)
                    throw new ArgumentOutOfRangeException($"CriticalHit with ID {id} {GameLogicIDs.GetShortPropertyName(id)} not found.");

                return value;
            }
        }
    }
}
