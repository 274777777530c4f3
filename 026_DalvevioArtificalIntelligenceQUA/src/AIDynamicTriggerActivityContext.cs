/*
 * Holds named number and string context entries for AI trigger activities, each stored as a
 * function of an agent so a value can be fixed or computed per agent. Entries are registered
 * through AddString/AddNumber or the typed Add overloads. They are read back one at a time with
 * the Get methods, or resolved all at once for one agent by ToTriggerActivityContext. Reading a
 * missing key logs a warning and yields an empty string or zero instead of throwing, and adding an
 * existing key logs a warning and replaces the entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.ArtificalIntelligence.QUATAZA
{
	/// <summary>
	/// Implements IEnumerable only so callers can fill an instance with collection-initializer
	/// syntax such as { { someEntry, 5 } }, which the compiler turns into calls to the matching Add
	/// overload.
	/// </summary>
	public class AIDynamicTriggerActivityContext : IEnumerable
	{
		/// <summary>
		/// Both maps store every entry as a function of the agent; constant values are wrapped in a
		/// lambda that ignores its argument, so a lookup never needs to know which kind was added.
		/// </summary>
		private readonly Dictionary<string, Func<IAIAgent, float>> mNumberContext = new Dictionary<string, Func<IAIAgent, float>>();
		private readonly Dictionary<string, Func<IAIAgent, string>> mStringContext = new Dictionary<string, Func<IAIAgent, string>>();

		public bool HasString(string identifier)
		{
			return mStringContext.ContainsKey(identifier);
		}

		public bool HasNumber(string identifier)
		{
			return mNumberContext.ContainsKey(identifier);
		}

		public string GetString(string identifier, IAIAgent aiAgent)
		{
			if(mStringContext.ContainsKey(identifier))
			{
				return mStringContext[identifier](aiAgent);
			}

			Logger.Default.Warning("AIDynamicTriggerActivityContext.GetString(): Not able to retrieve context StringEntry with ID '{0}', returning Default instead", identifier);

			return "";
		}

		public void AddString(string identifier, string value)
		{
			if(mStringContext.ContainsKey(identifier))
			{
				Logger.Default.Warning("AIDynamicTriggerActivityContext.AddString(): Key {0} already present. Value will be overwritten.", identifier);
			}

			// The value is captured in the closure, so later calls return this same string for any
			// agent.
			mStringContext[identifier] = aiAgent => value;
		}

		public void AddString(string identifier, Func<IAIAgent, string> valueFunc)
		{
			if(mStringContext.ContainsKey(identifier))
			{
				Logger.Default.Warning("AIDynamicTriggerActivityContext.AddString(): Key {0} already present. Value will be overwritten.", identifier);
			}

			mStringContext[identifier] = valueFunc;
		}

		public float GetNumberAsFloat(string identifier, IAIAgent aiAgent)
		{
			if(mNumberContext.ContainsKey(identifier))
			{
				return mNumberContext[identifier](aiAgent);
			}

			Logger.Default.Warning("AIDynamicTriggerActivityContext.GetNumberAsFloat(): Not able to retrieve context IntEntry with ID '{0}', returning Default instead", identifier);

			return 0;
		}

		public void AddNumber(string identifier, float value)
		{
			if(mNumberContext.ContainsKey(identifier))
			{
				Logger.Default.Warning("AIDynamicTriggerActivityContext.AddNumber(float): Key {0} already present. Value will be overwritten.", identifier);
			}

			mNumberContext[identifier] = aiAgent => value;
		}

		public void AddNumber(string identifier, Func<IAIAgent, float> valueFunc)
		{
			if(mNumberContext.ContainsKey(identifier))
			{
				Logger.Default.Warning("AIDynamicTriggerActivityContext.AddNumber(float): Key {0} already present. Value will be overwritten.", identifier);
			}

			mNumberContext[identifier] = valueFunc;
		}

		public int GetNumberAsInt(string identifier, IAIAgent aiAgent)
		{
			if(mNumberContext.ContainsKey(identifier))
			{
				// The float result is cast to int, which truncates toward zero: 2.9 becomes 2 and
				// -1.5 becomes -1.
				return (int) mNumberContext[identifier](aiAgent);
			}

			Logger.Default.Warning("AIDynamicTriggerActivityContext.GetNumberAsFloat(): Not able to retrieve context IntEntry with ID '{0}', returning Default instead", identifier);

			return 0;
		}

		public void AddNumber(string identifier, int value)
		{
			if(mNumberContext.ContainsKey(identifier))
			{
				Logger.Default.Warning("AIDynamicTriggerActivityContext.AddNumber(int): Key {0} already present. Value will be overwritten.", identifier);
			}

			mNumberContext[identifier] = aiAgent => value;
		}

		public void AddNumber(string identifier, Func<IAIAgent, int> valueFunc)
		{
			if(mNumberContext.ContainsKey(identifier))
			{
				Logger.Default.Warning("AIDynamicTriggerActivityContext.AddNumber(int): Key {0} already present. Value will be overwritten.", identifier);
			}

			// Wrapped in a lambda so the int result converts to float; ints above 16,777,216 in
			// magnitude may not survive that conversion exactly.
			mNumberContext[identifier] = aiAgent => valueFunc(aiAgent);
		}

		/// <summary>
		/// The typed Add overloads pass their key on to AddString/AddNumber, so each ContextEntry
		/// type must convert implicitly to string.
		/// </summary>
		public void Add(ContextEntryString identifier, string value)
		{
			AddString(identifier, value);
		}

		public void Add(ContextEntryFloat identifier, float value)
		{
			AddNumber(identifier, value);
		}

		public void Add(ContextEntryInt identifier, int value)
		{
			AddNumber(identifier, value);
		}

		public void Add(ContextEntryString identifier, Func<IAIAgent, string> valueFunc)
		{
			AddString(identifier, valueFunc);
		}

		public void Add(ContextEntryFloat identifier, Func<IAIAgent, float> valueFunc)
		{
			AddNumber(identifier, valueFunc);
		}

		public void Add(ContextEntryInt identifier, Func<IAIAgent, int> valueFunc)
		{
			AddNumber(identifier, valueFunc);
		}

		public ITriggerActivityContext ToTriggerActivityContext(IAIAgent aiAgent)
		{
			// Every function is invoked once for this agent and the results are copied into plain
			// dictionaries, so the returned context is a snapshot that later Add calls do not
			// change.
			var strings = mStringContext.ToDictionary(a => a.Key, a => a.Value(aiAgent));
			var numbers = mNumberContext.ToDictionary(a => a.Key, a => a.Value(aiAgent));

			return new TriggerActivityContext(numbers, strings);
		}

		public IEnumerator GetEnumerator()
		{
			throw new NotImplementedException(string.Format("{0}.{1}(): Only here for the Add() syntax", nameof(AIDynamicTriggerActivityContext), nameof(GetEnumerator)));
		}
	}
}
