/*
 * Represents the movement choice as an activity selection with one shared instance.
 */
using RENSAREN.Client.Interfaces.Visualization.Picker;

namespace RENSAREN.Client.Visualization.Agents
{
	public class MovementActivity : IActivitySelection
	{
		private static MovementActivity sInstance;

		private MovementActivity ()
		{
		}

		public static MovementActivity Instance 
		{
			get
			{
				// Created on first read, then reused.
				return sInstance ?? (sInstance = new MovementActivity ());
			}
		}
	}
}
