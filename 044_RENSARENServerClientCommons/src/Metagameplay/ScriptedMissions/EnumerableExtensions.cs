using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.ServerClientCommons.Metagameplay.ScriptedMissions
{
	public static class EnumerableExtensions
	{
		/// <remarks>
		/// This is basically a replacement for the OOTB LINQ SequenceEqual() method.
		/// The default method implementation isn't able to execute on iOS (AOT) with generic classes.
		/// </remarks>
		public static bool SequenceEqualAotCompatible<T>(this IEnumerable<T> enumerable, IEnumerable<T> otherEnumerable)
        {
			// Counting walks both sequences once before the element pass, so lazy sources run
			// twice.
			if (enumerable.Count() != otherEnumerable.Count())
				return false;

			IEnumerator<T> enumerator = enumerable.GetEnumerator();
			IEnumerator<T> otherEnumerator = otherEnumerable.GetEnumerator();
            // Equal counts mean both enumerators end together.
            while (enumerator.MoveNext() && otherEnumerator.MoveNext())
            {
				// object.Equals treats two nulls as equal and boxes value types.
				if (!Equals(enumerator.Current, otherEnumerator.Current))
                    return false;
            }

            return true;
        }
    }
}
