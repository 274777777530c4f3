/*
 * PathPositionProperties pairs a sprint flag with evaluated path properties. PathPosition holds a
 * world position, a callback and optional data, plus events keyed by progress and kept in
 * ascending order.
 */
using System;
using System.Collections.Generic;
using static Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion.EvaluatedPathPosition;
using UnityEngine;

namespace RENSAREN.UnityCommons.Animation
{
	public class PathPositionProperties
	{
		public bool IsSprinting { get; }
		public EvaluatedProperties Properties { get; }

		public PathPositionProperties(bool isSprinting, EvaluatedProperties properties)
		{
			IsSprinting = isSprinting;
			Properties = properties;
		}
	}

	public class PathPosition<TData> : System.Collections.IEnumerable
	{
		public SortedList<float, Action> Events;

		public Vector3 Position { get; }
		public Action Callback { get; }
		public TData Data { get; }

		public PathPosition(Vector3 position, Action callback, TData data = default(TData))
		{
			Position = position;
			Callback = callback;
			Data = data;
		}

		/// <summary>
		/// Together with Add this allows collection initializer syntax; enumeration yields
		/// key-value pairs of progress and callback.
		/// </summary>
		public System.Collections.IEnumerator GetEnumerator()
		{
			return Events.GetEnumerator();
		}

		public void Add(float progress, Action callback)
		{
			// Events stays null until the first Add; SortedList throws on a duplicate progress
			// key.
			Events = Events ?? new SortedList<float, Action>();

			Events.Add(progress, callback);
		}
	}
}
