/*
 * Turns point-of-interest types into filters for the management queries, where null means no
 * filter and is returned whenever ALL is the only type asked for.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy
{
	public static class PointOfInterestExtensions
	{
		public static Func<PointOfInterest, bool> ToPredicate(this IEnumerable<PointOfInterestType> types)
		{
			// An empty list, or one holding only ALL, gives null. Otherwise the lambda keeps a
			// reference to the sequence and checks it again on every call.
			if (types.Where(a => a != PointOfInterestType.ALL).Any())
			{
				return a => types.Contains(a.Type);
			}
			return null;
		}

		public static Func<PointOfInterest, bool> ToPredicate(this PointOfInterestType type)
		{
			if (type == PointOfInterestType.ALL)
			{
				return null;
			}
			return a => a.Type == type;
		}
	}
}
