/*
 * Drives per-frame updates of one-off tasks and long-lived systems. Each Update moves scheduled
 * tasks into the active list, updates every active task and then every registered system. It works
 * on snapshot copies, so code run during the pass can schedule, register or unregister without
 * breaking enumeration. An exception from one task or system is logged and the rest still run.
 * Child dispatchers register as systems of their parent and unregister on Dispose, after which
 * Schedule and Register throw.
 */
using System;
using System.Collections.Generic;
using System.Text;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Time;

namespace RENSAREN.Core.Compatibility.Timing
{
	public class UpdateDispatcher : IUpdateDispatcher, IDisposable, IUpdatableSystem
	{
		private bool mIsDisposed;
		private readonly IUpdateDispatcher mParent;

		/// <summary>
		/// Tasks still running; a task leaves only after an Update in which it reports Completed.
		/// </summary>
		private readonly LinkedList<IUpdatableTask> mActiveTasks = new LinkedList<IUpdatableTask>();
		private readonly List<IUpdatableTask> mTasksToUpdate = new List<IUpdatableTask>();
		/// <summary>
		/// Tasks scheduled since the last Update; they first run in the next one.
		/// </summary>
		private readonly List<IUpdatableTask> mNewTasks = new List<IUpdatableTask>();

		private readonly List<IUpdatableSystem> mUpdatableSystems = new List<IUpdatableSystem>();
		private readonly List<IUpdatableSystem> mSystemsToUpdate = new List<IUpdatableSystem>();
		private readonly bool mLogNotUnregisteredSystems;

	    public UpdateDispatcher(bool logNotUnregisteredSystems) : this(null, logNotUnregisteredSystems) { }

	    private UpdateDispatcher(IUpdateDispatcher parent, bool logNotUnregisteredSystems)
		{
			mLogNotUnregisteredSystems = logNotUnregisteredSystems;
			mParent = parent;
		}

		public void Update(IDeltaTime delta)
		{
			AddNewTasksToActiveTasks();
			UpdateActiveTasks(delta);
			UpdateSystems(delta);
		}

		public IUpdateDispatcher CreateChildDispatcher()
		{
			// The child shares the logging flag and is driven by this dispatcher's UpdateSystems.
			var dispatcher = new UpdateDispatcher(this, mLogNotUnregisteredSystems);
			Register(dispatcher);
			return dispatcher;
		}

		public void Schedule(IUpdatableTask task)
		{
			if (mIsDisposed)
			{
				throw new ObjectDisposedException("UpdateDispatcher");
			}

			mNewTasks.Add(task);
		}

		public void Register(IUpdatableSystem system)
		{
			if (mIsDisposed)
			{
				throw new ObjectDisposedException("UpdateDispatcher");
			}

			// Duplicates are allowed and get updated twice, while Unregister removes only one
			// occurrence.
			mUpdatableSystems.Add(system);
		}

		public void Unregister(IUpdatableSystem system)
		{
			mUpdatableSystems.Remove(system);
		}

		public void Dispose()
		{
			if (mIsDisposed)
			{
				return;
			}

			if (mParent != null)
			{
				mParent.Unregister(this);
			}

			// Tasks are dropped without their Callbacks, and the systems list is logged before it
			// is cleared.
			mNewTasks.Clear();
			mActiveTasks.Clear();

			if(mLogNotUnregisteredSystems)
			{
				LogNotUnregisteredSystems ();
			}

			mUpdatableSystems.Clear();

			mIsDisposed = true;
		}

		private void UpdateActiveTasks(IDeltaTime delta)
		{
			mTasksToUpdate.AddRange(mActiveTasks);

			foreach (var task in mTasksToUpdate)
			{
				try
				{
					task.Update(delta);
				}
				catch(Exception e)
				{
					Logger.Default.Error("An error occurred while updating an updatable task of type '{0}'.\r\n{1}", task.GetType(), e);
					// A failing task gets its Callback invoked, yet it stays active unless it
					// reports Completed.
					if (task.Callback != null)
					{
						task.Callback.Invoke();
					}
				}

				if (task.Completed)
				{
					mActiveTasks.Remove(task);
				}
			}

			mTasksToUpdate.Clear();
		}

		private void UpdateSystems(IDeltaTime delta)
		{

			// A system unregistered by an earlier system in this pass still gets its update,
			// because the snapshot was taken first.
			mSystemsToUpdate.AddRange(mUpdatableSystems); 

			foreach (var system in mSystemsToUpdate)
			{
				try
				{
					system.Update(delta);
				}
				catch(Exception e)
				{
					Logger.Default.Error("An error occurred while updating an updatable system of type '{0}'.\r\n{1}", system.GetType(), e);
				}
			}

			mSystemsToUpdate.Clear();
		}

		private void AddNewTasksToActiveTasks()
		{
			foreach (var task in mNewTasks)
			{
				mActiveTasks.AddLast(task);
			}

			mNewTasks.Clear();
		}

		public void LogNotUnregisteredSystems()
		{
			if (mUpdatableSystems.Count > 0)
			{
				var sb = new StringBuilder();

				foreach (var updatableSystem in mUpdatableSystems)
				{
					sb.AppendLine(updatableSystem.GetType().Name);
				}

				Logger.Default.Error(string.Format("{0}.{1}():\n{2}", "UpdateDispatcher", "LogNotUnregisteredSystems", sb));
			} 
		}
	}
}
