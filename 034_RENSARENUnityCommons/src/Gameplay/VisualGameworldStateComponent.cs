using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Math;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay
{
	//ReSharper disable InheritdocConsiderUsage
	/// <summary>
	/// <see cref="IComponent">Component</see> holding a dictionary of game world states.
	/// </summary>
	[SavegameRuntimeAddedComponent]
	public class VisualGameworldStateComponent : IComponent
	{
		/// <summary>
		/// Not saved with the game; the constructor rebuilds it from the values the server
		/// supplies.
		/// </summary>
		[IgnoreInSavegame]
		private readonly Dictionary<int, float> mStatusValues;

		/// <summary>
		/// Listeners notified whenever a status value changes
		/// </summary>
		[IgnoreInSavegame]
		private readonly List<IVisualGameworldStateComponentListener> mListeners =
			new List<IVisualGameworldStateComponentListener>();

		/// <summary>
		/// Create a <see cref="VisualGameworldStateComponent">Component</see> initialized with the status values
		/// given in the argument.
		/// </summary>
		/// <param name="attributeBackedStatusValues">Status Values known by server to be accessed</param>
		public VisualGameworldStateComponent(IEnumerable<StatusValue> attributeBackedStatusValues)
		{
			// Throws if two status values share an id. The int comparer is set explicitly, which
			// avoids the default comparer.
			mStatusValues =
				attributeBackedStatusValues.ToDictionary( statusValue => statusValue.Id,
				                                          statusValue => statusValue.Value,
				                                          AoTIntComparer.Instance );
		}

		/// <summary>
		/// Access the statusValue given by the id argument
		/// </summary>
		/// <param name="id">True status value id</param>
		public float this[int id]
		{
			get
			{
				float value;
				if( !mStatusValues.TryGetValue( id, out value ) )
				{
					// Throws for an unknown id; use the method below when missing ids are
					// expected.
					throw new ArgumentException( string.Format( "StatusValue with id '{0}' not known", id ) );
				}
				return value;
			}
		}

		public float GetByIdOrReturnDefault(int id, float defaultValue = 0.0f)
		{
			float value;
			if (mStatusValues.TryGetValue(id, out value))
			{
				return value;
			}
			else
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// A mapping of ids to their current values
		/// </summary>
		public Dictionary<int, float> CurrentStatusValues
		{
			// Returns the live dictionary, not a copy, so changes made by callers skip the
			// listeners.
			get { return mStatusValues; }
		}

		/// <summary>
		/// Apply the changes given in the argument to the component.
		/// </summary>
		/// <param name="statusValueModification">Description of the change</param>
		public void ApplyStatusValueChange(StatusValueModification statusValueModification)
		{
			// Adds the id if it is new. The value is stored first, so a listener that reads the
			// component sees the new value.
			mStatusValues[statusValueModification.ID] = statusValueModification.Value;

			// Listeners are notified in the order they were added. Adding or removing a listener
			// from inside a callback may break the iteration.
			mListeners.Apply(listener =>
				listener.OnGameworldStateChanged(
					statusValueModification.ID,
					statusValueModification.Delta,
					statusValueModification.Value));
		}

		public void AddListener(IVisualGameworldStateComponentListener listener)
		{
			mListeners.Add(listener);
		}

		public bool RemoveListener(IVisualGameworldStateComponentListener listener)
		{
			return mListeners.Remove(listener);
		}
	}
	//ReSharper restore InheritdocConsiderUsage
}
