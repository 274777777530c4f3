/*
 * Base class for lookups that map static template objects to integer ids and back, with the typed
 * TryGet and GetId supplied by subclasses. The generic TryGet<TResult> and GetId<TInput> check
 * type compatibility first. When a lookup fails or the types don't match, they log an error and
 * return false or 0 instead of throwing.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.Client.Savegames.TemplateProviders
{
	public abstract class ATemplateProvider<T> : ITemplateProvider<T> where T : class
	{
		public abstract bool TryGet(int id, out T value);
		public abstract int GetId(T value);

		public bool TryGet<TResult>(int id, out TResult value) where TResult : class
		{
			if (typeof(TResult).IsAssignableFrom(typeof(T)))
			{
				T templateVal;
				var success = TryGet(id, out templateVal);
				if (success)
				{
					// Because TResult is assignable from T, this cast never loses a non-null
					// template.
					value = templateVal as TResult;
					return true;
				}
				Logger.Default.Error(string.Format("{0}<{1}>.TryGet<{2}>(id: {3}): Template not found {4}", GetType().Name, typeof(T).Name, typeof(TResult).Name, id, GameLogicIDs.GetShortPropertyName(id)));
			}
			else
			{
				Logger.Default.Error(string.Format("{0}<{1}>.TryGet<{2}>(id: {3}): Types are not convertible {4}", GetType().Name, typeof(T).Name, typeof(TResult).Name, id, GameLogicIDs.GetShortPropertyName(id)));
			}
			value = default(TResult);
			return false;
		}

		public int GetId<TInput>(TInput instanceValue) where TInput : class
		{
			if (instanceValue is T)
			{
				return GetId(instanceValue as T);
			}
			Logger.Default.Error(string.Format("{0}.GetId<{1}>(): Types are not convertible", GetType().Name, instanceValue.GetType().Name));
			return 0;
		}
	}
}
