/*
 * Holds achievement snapshots keyed by Type; the dictionary reference is fixed, but its contents
 * can change.
 */
using System;
using System.Collections.Generic;

namespace RENSAREN.Client.Achievements {
	public class AchievementData {
		public readonly Dictionary<Type, IAchievementSnapshot> AchievementSnapshots;

		public AchievementData() {
			AchievementSnapshots = new Dictionary<Type, IAchievementSnapshot>();
		}
	}
}
