using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.UnityCommons.Animation;

namespace RENSAREN.Client.Visualization.Campaign
{
	/// <summary>
	/// Visual entities of a campaign mission (the online client's registry of the same name stands in
	/// RENSAREN.Client.Visualization.Agents): each entity id holds the visual entities of every kind
	/// made for it, in the order they were added, and a lookup by type takes the first one of that
	/// type.
	/// </summary>
	public class VisualEntityRegistry : IVisualEntityRegistry
	{
		private readonly Dictionary<int, List<IGenericVisualEntity>> mVisualEntities = new Dictionary<int, List<IGenericVisualEntity>>(new AotCompatibleComparer<int>());

		/// <summary>
		/// An id without an entry of type T throws, as a dictionary lookup does.
		/// </summary>
		public T Get<T>(int entityId) where T : class
		{
			T visualEntity;
			if (!TryGet(entityId, out visualEntity))
				throw new KeyNotFoundException(string.Format("No visual entity of type {0} for entity {1}", typeof(T).Name, entityId));

			return visualEntity;
		}

		public bool TryGet<T>(int entityId, out T entity) where T : class
		{
			entity = GetAllVisualEntitiesFor(entityId).OfType<T>().FirstOrDefault();
			return entity != null;
		}

		public IVisualEntity Lookup(IUnityEntityController controller)
		{
			return OfType<IVisualEntity>().FirstOrDefault(visualEntity => visualEntity.CharacterController == controller);
		}

		public bool Exists(int entityId)
		{
			return mVisualEntities.ContainsKey(entityId);
		}

		public bool ExistsAs<T>(int entityId) where T : class
		{
			T visualEntity;
			return TryGet(entityId, out visualEntity);
		}

		public void AddVisualEntity<T>(T visualEntity) where T : class, IGenericVisualEntity
		{
			List<IGenericVisualEntity> visualEntities;
			if (!mVisualEntities.TryGetValue(visualEntity.Entity.Id, out visualEntities))
			{
				visualEntities = new List<IGenericVisualEntity>();
				mVisualEntities.Add(visualEntity.Entity.Id, visualEntities);
			}

			visualEntities.Add(visualEntity);
		}

		/// <summary>
		/// The removed entries are disposed; an id left without entries is no longer known.
		/// </summary>
		public void RemoveVisualEntity<T>(int entityId) where T : class, IGenericVisualEntity
		{
			Remove(entityId, GetAllVisualEntitiesFor(entityId).OfType<T>().ToList<IGenericVisualEntity>());
		}

		public void RemoveAllVisualEntity(int entityId)
		{
			Remove(entityId, GetAllVisualEntitiesFor(entityId).ToList());
		}

		/// <summary>
		/// A copy, so entities may be added or removed while the result is walked.
		/// </summary>
		public IEnumerable<T> OfType<T>()
		{
			return mVisualEntities.Values.SelectMany(visualEntities => visualEntities).OfType<T>().ToList();
		}

		public bool Contains(IGenericVisualEntity visualEntity)
		{
			return GetAllVisualEntitiesFor(visualEntity.Entity.Id).Contains(visualEntity);
		}

		public IEnumerable<IGenericVisualEntity> GetAllVisualEntitiesFor(int entityId)
		{
			List<IGenericVisualEntity> visualEntities;
			return mVisualEntities.TryGetValue(entityId, out visualEntities) ? visualEntities : Enumerable.Empty<IGenericVisualEntity>();
		}

		/// <summary>
		/// Each visual entity's snapshot is kept under its type name; entities that keep no state
		/// give none.
		/// </summary>
		public VisualEntityRegistrySnapshot GetSnapshot()
		{
			var snapshot = new VisualEntityRegistrySnapshot();
			foreach (var idEntitiesPair in mVisualEntities)
			{
				var entry = new VisualEntityRegistrySnapshot.Entry();
				foreach (var visualEntity in idEntitiesPair.Value)
				{
					var visualEntitySnapshot = visualEntity.GetSnapshot();
					if (visualEntitySnapshot != null)
						entry.Snapshots[visualEntity.GetType().FullName] = visualEntitySnapshot;
				}

				if (entry.Snapshots.Count > 0)
					snapshot.EntitySnapshots.Add(idEntitiesPair.Key, entry);
			}

			return snapshot;
		}

		/// <summary>
		/// Only the visual entities registered now get their state back; a saved state whose
		/// entity or kind is gone is left out.
		/// </summary>
		public void ApplySnapshot(VisualEntityRegistrySnapshot snapshot)
		{
			foreach (var idEntryPair in snapshot.EntitySnapshots)
			{
				foreach (var visualEntity in GetAllVisualEntitiesFor(idEntryPair.Key))
				{
					IGenericVisualEntitySnapshot visualEntitySnapshot;
					if (idEntryPair.Value.Snapshots.TryGetValue(visualEntity.GetType().FullName, out visualEntitySnapshot))
						visualEntity.ApplySnapshot(visualEntitySnapshot);
				}
			}
		}

		public void Dispose()
		{
			foreach (var visualEntity in mVisualEntities.Values.SelectMany(visualEntities => visualEntities).ToList())
			{
				visualEntity.Dispose();
			}

			mVisualEntities.Clear();
		}

		private void Remove(int entityId, List<IGenericVisualEntity> removedVisualEntities)
		{
			List<IGenericVisualEntity> visualEntities;
			if (!mVisualEntities.TryGetValue(entityId, out visualEntities))
				return;

			foreach (var visualEntity in removedVisualEntities)
			{
				visualEntities.Remove(visualEntity);
				visualEntity.Dispose();
			}

			if (visualEntities.Count == 0)
				mVisualEntities.Remove(entityId);
		}
	}
}
