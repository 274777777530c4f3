/*
 * Drives the per-frame update of tasks and systems. Tasks go into a pending list on Schedule and
 * join the active list only at the start of the next Update. Active tasks are updated, completed
 * ones are removed, and then registered systems are updated. Child dispatchers are registered as
 * systems of their parent, so one parent Update runs the whole tree. A child removes itself from
 * its parent when disposed.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Core.Compability.Interfaces.Time;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Logging;
using System;

namespace RENSAREN.Core.Compability.Timing
{
	public class UpdateDispatcher : IUpdateDispatcher, IUpdatableSystem
	{
		private readonly IUpdateDispatcher mParent;
		/// <summary>
		/// Buffers tasks scheduled between or during updates, so a task scheduled inside an update
		/// first runs on the following Update.
		/// </summary>
		private readonly List<IUpdatableTask> mNewTasks;
		private readonly LinkedList<IUpdatableTask> mActiveTasks;
		private readonly List<IUpdatableSystem> mUpdatableSystems;
		private bool mIsDisposed;

		/// <summary>
		/// Holds the systems unregistered during the current Update, so the snapshot loop in
		/// UpdateSystems can skip a system that another system removed earlier in the same pass.
		/// </summary>
		private readonly HashSet<IUpdatableSystem> mJustUnregisteredSystems = new HashSet<IUpdatableSystem>(new AotCompatibleComparer<IUpdatableSystem>());

		public UpdateDispatcher() : this(null)
		{

		}

		private UpdateDispatcher(IUpdateDispatcher parent)
		{
			mParent = parent;
			mNewTasks = new List<IUpdatableTask>();
			mActiveTasks = new LinkedList<IUpdatableTask>();
			mUpdatableSystems = new List<IUpdatableSystem>();
		}

		public IUpdateDispatcher CreateChildDispatcher()
		{
			var child = new UpdateDispatcher(this);

			// Registering the child as a system is what makes the parent's Update drive it.
			Register(child);

			return child;
		}

		public void Schedule(IUpdatableTask task)
		{
			if (mIsDisposed)
				throw new ObjectDisposedException("UpdateDispatcher");
			mNewTasks.Add(task);
		}

		public void Unschedule(IUpdatableTask task)
		{
			// Removes the task from both lists because it may still be pending or already active.
			// Unlike Schedule, this works after Dispose.
			mNewTasks.Remove(task);
			mActiveTasks.Remove(task);
		}

		/// <summary>
		/// Registers an updatable system on this update dispatcher.
		/// </summary>
		/// <param name="system">The updatable system to register.</param>
		public void Register(IUpdatableSystem system)
		{
			if (mIsDisposed)
				throw new ObjectDisposedException("UpdateDispatcher");

			if (mUpdatableSystems.Contains(system))
			{
				return;
			}
			mUpdatableSystems.Add(system);
		}

		/// <summary>
		/// Unregisters an updatable system.
		/// </summary>
		public void Unregister(IUpdatableSystem system)
		{
			mUpdatableSystems.Remove(system);
			mJustUnregisteredSystems.Add(system);
		}

		public void Update(IDeltaTime delta)
		{
			// Cleared at both start and end, so an unregistration only affects the Update it
			// happens in.
			mJustUnregisteredSystems.Clear();
			AddNewTasksToActiveTasks();
			UpdateActiveTasks(delta);
			// Runs after the task updates, so a task that completes during its update is dropped
			// in the same frame.
			RemoveFinishedTasks();
			UpdateSystems(delta);
			mJustUnregisteredSystems.Clear();
		}

		private void RemoveFinishedTasks()
		{
			// The completed tasks are collected into a list first, so the linked list is not
			// changed while it is being enumerated.
			var finishedTasks = (from a in mActiveTasks where a.Completed select a).ToList();
			foreach (var finishedTask in finishedTasks)
			{
				mActiveTasks.Remove(finishedTask);
			}
		}

		private void UpdateActiveTasks(IDeltaTime delta)
		{
			// Updates a copy of the list, so tasks may schedule or unschedule during their own
			// update without breaking the loop.
			var tasks = mActiveTasks.ToArray();
			foreach (var task in tasks)
			{
				try
				{
					task.Update(delta);
				}
				catch (Exception e)
				{
					Logger.Error("An error occurred while updating an updatable task of type '{0}'.\r\n{1}", task.GetType(), e);
					
					// A task that throws gets its Callback but stays active; it is only removed
					// once it reports Completed.
					if (task.Callback != null)
						task.Callback();
				}
			}
		}

		private void UpdateSystems(IDeltaTime delta)
		{
			var updateSystems = mUpdatableSystems.ToArray();
			// systems may remove themselves while updating
			foreach (var system in updateSystems)
			{
				try
				{
					if (!mJustUnregisteredSystems.Contains(system))
					{
						system.Update(delta);
					}
				}
				catch (Exception e)
				{
					Logger.Error("An error occurred while updating an updatable system of type '{0}'. Removing it.\r\n{1}", system.GetType(), e);
					// A system that throws is dropped for good and must be registered again to be
					// updated.
					mUpdatableSystems.Remove(system);
				}
			}
		}

		private void AddNewTasksToActiveTasks()
		{
			var tasksAdded = mNewTasks.ToArray();
			foreach (var task in tasksAdded)
			{
				mActiveTasks.AddLast(task);
			}
			mNewTasks.Clear();
		}

		public void Dispose()
		{
			if (mIsDisposed)
			{
				return;
			}

			// A child takes itself out of its parent's system list, so the parent stops updating
			// it.
			if (mParent != null)
				mParent.Unregister(this);

			mNewTasks.Clear();
			mActiveTasks.Clear();
			mUpdatableSystems.Clear();
			// Set last; after this, Schedule and Register throw, but Unschedule, Unregister and
			// Update still run on the emptied lists.
			mIsDisposed = true;
		}
	}
}
