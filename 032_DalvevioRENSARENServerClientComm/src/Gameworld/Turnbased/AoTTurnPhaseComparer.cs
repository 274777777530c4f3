/*
 * Equality comparer for TurnPhase reached only through the shared Instance, since the constructor
 * is private. Equality and hashing are delegated to the type's own == and GetHashCode.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
    public class AoTTurnPhaseComparer : IEqualityComparer<TurnPhase>
    {
        public static readonly AoTTurnPhaseComparer Instance = new AoTTurnPhaseComparer();

        private AoTTurnPhaseComparer()
        {
            
        }

	    public bool Equals(TurnPhase a, TurnPhase b)
	    {
	        return a == b;
	    }

	    public int GetHashCode(TurnPhase obj)
	    {
	        return obj.GetHashCode();
	    }
    }
}
