/*
 * Holds the queue of scripted commands for a turn slot, in two forms. NoPredefinedCommands is an
 * empty queue that is always ready and refuses additions. PredefinedCommands keeps a list whose
 * first entry is the current command: IsReady and Trigger look only at that entry, and Pop removes
 * it so the next one becomes current.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.ScriptedMissions;

namespace RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
	public class NoPredefinedCommands : IPredefinedCommands
	{
		/// <summary>
		/// Shared instance whose list stays empty, because Add throws.
		/// </summary>
		public static readonly NoPredefinedCommands Instance = new NoPredefinedCommands();

		private readonly List<IScriptedCommandData> mCommands = new List<IScriptedCommandData>();

		public IEnumerator<IScriptedCommandData> GetEnumerator()
		{
			return mCommands.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public void Add(IScriptedCommandData command)
		{
			throw new InvalidOperationException();
		}

		public void Pop()
		{
		}

		public void Trigger()
		{
		}

		public bool IsReady { get { return true; } }
	}

	public class PredefinedCommands : IPredefinedCommands
	{
		private readonly ITriggerableElement mTriggerableElement;
		private readonly List<IScriptedCommandData> mCommandData;

		public PredefinedCommands(ITriggerableElement triggerableElement)
			: this(triggerableElement, new IScriptedCommandData[0])
		{
		}

		public PredefinedCommands(ITriggerableElement triggerableElement, IEnumerable<IScriptedCommandData> commandData)
		{
			mTriggerableElement = triggerableElement;
			// ToList builds a new list, so later Add and Pop leave the caller's sequence
			// untouched.
			mCommandData = commandData.ToList();
		}

		public IEnumerator<IScriptedCommandData> GetEnumerator()
		{
			return mCommandData.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public void Add(IScriptedCommandData command)
		{
			mCommandData.Add(command);
		}

		public void Pop()
		{
			// On an empty queue this does nothing, instead of letting RemoveAt throw.
			if (mCommandData.Any()) mCommandData.RemoveAt(0);
		}

		public void Trigger()
		{
			var command = CurrentCommand;
			if (command == null || command.TriggerIDs == null) return;

			// Passes each trigger ID of the current command to Fire through Apply.
			command.TriggerIDs.Apply(mTriggerableElement.Fire);
		}

		public bool IsReady { get
			{
				var command = CurrentCommand;
				// Ready when there is no command, no trigger list, or at least one accepted ID.
				// For example, IDs [3, 7] with only 7 accepted are ready, but an empty ID list is
				// not, because Any returns false.
				return command == null || command.TriggerIDs == null || command.TriggerIDs.Any(mTriggerableElement.DoesAccept);
			}
		}

		private IScriptedCommandData CurrentCommand { get { return mCommandData.FirstOrDefaultAotCompatible(); } }
	}
}
