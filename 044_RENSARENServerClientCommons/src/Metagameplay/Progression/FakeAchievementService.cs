/*
 * Implements the achievement service interface with no behaviour behind it. Every
 * promise-returning call comes back already set, holding either a Nothing value or an empty
 * achievement array. Both subscription methods return null instead of a disposable, and Dispose
 * and Refresh do nothing. Code that needs an achievement service can run against it without any
 * backing store.
 */
namespace RENSAREN.ServerClientCommons.Metagameplay.Progression
{
	using System;
	using System.Collections.Generic;

	using Dalvevio.Core.Compatibility.Promises;
	using Dalvevio.DataMining.Interfaces.Achievements;

	public class FakeAchievementService : IAchievementService
	{
		public IPromise<Nothing> SetFlag(string entityId, string achievementAlias, string flag)
		{
			// The promise is set before it is returned, so the caller receives it already
			// resolved.
			return new Promise<Nothing>().Set(new Nothing());
		}

		public IPromise<IEnumerable<Dalvevio.DataMining.Interfaces.Achievements.Achievement>> GetAchievementsForEntity(string entityId, params string[] achievementAliases)
		{
			return new Promise<IEnumerable<Dalvevio.DataMining.Interfaces.Achievements.Achievement>>().Set(new Dalvevio.DataMining.Interfaces.Achievements.Achievement[0]);
		}

		/// <summary>
		/// The achievementIds filter is ignored and the result is always empty.
		/// </summary>
		public IPromise<IEnumerable<Dalvevio.DataMining.Interfaces.Achievements.Achievement>> GetAchievementsForAccount(string entityId, params long[] achievementIds)
		{
			return new Promise<IEnumerable<Dalvevio.DataMining.Interfaces.Achievements.Achievement>>().Set(new Dalvevio.DataMining.Interfaces.Achievements.Achievement[0]);
		}

		public void Dispose()
		{
		}

		public IDisposable SubscribeForAchievementChanges(string entityId, Action<Dalvevio.DataMining.Interfaces.Achievements.Achievement> action)
		{
			// Code that disposes the returned subscription has to check for null first.
			return null;
		}

		public IDisposable SubscribeForAchievementChanges(string entityId, Func<Dalvevio.DataMining.Interfaces.Achievements.Achievement, bool> predicate, Action<Dalvevio.DataMining.Interfaces.Achievements.Achievement> callback)
		{
			return null;
		}

		public IPromise<Nothing> SetFlag(string entityId, long achievementType, string flag)
		{
			return new Promise<Nothing>().Set(new Nothing());
		}

		public void Refresh(string entityId)
		{
		}
	}
}
