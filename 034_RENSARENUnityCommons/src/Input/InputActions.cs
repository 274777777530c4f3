/*
 * Holds a fixed table that tells the input manager which Rewired event type, and for timed events
 * which extra arguments, to use when a callback is registered for a given action id.
 * InputManager.Register searches this list by action id, and a match decides the event type and
 * arguments passed to AddInputEventDelegate. Any id not listed is registered as ButtonJustReleased
 * with no arguments. The table is read only when a callback is registered, so editing it affects
 * only callbacks registered afterwards.
 */
using System.Collections.Generic;

namespace RENSAREN.UnityCommons.Input
{
	/// <summary>
	/// Static holder with no instance state; every player looped over in InputManager.Register
	/// reads the same lookup table.
	/// </summary>
	public static class InputActions
	{
		/// <summary>
		/// Lookup is by RewiredActionId with FirstOrDefault, so if an id were listed twice only the
		/// earlier entry would ever be used. Entries that set no Parameters leave it null, and that
		/// null is passed on to Rewired unchanged. Each ButtonHoldingForTime entry carries one
		/// float, the hold time in seconds: 1.0 for most and 0.5 for the last two. ButtonRepeating
		/// entries keep firing while the button is held rather than once. Action id 41 is diverted
		/// to InputManager's polled list before this table is consulted, so an entry for it would
		/// never be read.
		/// </summary>
		public static List<ActionMap> CustomInputs =
			new List<ActionMap>
				{
					new ActionMap
						{
							// Each entry sets its event type explicitly instead of relying on
							// ActionMap's default of ButtonJustPressed. Example: registering a
							// callback for 283 binds it to ButtonJustPressed, while a callback for
							// an id with no entry here is bound to ButtonJustReleased.
							InputActionEventType = Rewired.InputActionEventType.ButtonJustPressed,
							RewiredActionId = 283
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonJustReleased,
							RewiredActionId = 284
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonPressed,
							RewiredActionId = 116
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonPressed,
							RewiredActionId = 117
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonPressed,
							RewiredActionId = 277,
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonPressed,
							RewiredActionId = 278,
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonRepeating,
							RewiredActionId = 340,
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonRepeating,
							RewiredActionId = 144,
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonJustPressed,
							RewiredActionId = 130,
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonPressed, 
							RewiredActionId = 221
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonPressed,
							RewiredActionId = 222
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonRepeating,
							RewiredActionId = 337,
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonRepeating,
							RewiredActionId = 338,
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonRepeating,
							RewiredActionId = 39
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonRepeating,
							RewiredActionId = 246
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonRepeating,
							RewiredActionId = 247
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonHoldingForTime,
							RewiredActionId = 264,
							Parameters = new object[]{1.0f}
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonPressed,
							RewiredActionId = 249
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonPressed,
							RewiredActionId = 248
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonJustReleased,
							RewiredActionId = 236
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonJustPressed,
							RewiredActionId = 348
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonJustPressed,
							RewiredActionId = 347
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonJustReleased,
							RewiredActionId = 353
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonJustReleased,
							RewiredActionId = 352
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonJustPressed,
							RewiredActionId = 365
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonJustPressed,
							RewiredActionId = 363
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonJustReleased,
							RewiredActionId = 366
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonJustReleased,
							RewiredActionId = 364
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonJustReleased,
							RewiredActionId = 349
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonJustReleased,
							RewiredActionId = 177
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonPressed, 
							RewiredActionId = 200,
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonPressed,
							RewiredActionId = 201,
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonHoldingForTime,
							RewiredActionId = 296,
							Parameters = new object[]{1.0f}
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonHoldingForTime,
							RewiredActionId = 299,
							Parameters = new object[]{1.0f}
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonHoldingForTime,
							RewiredActionId = 307,
							Parameters = new object[]{1.0f}
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonHoldingForTime,
							RewiredActionId = 328,
							Parameters = new object[]{1.0f}
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonRepeating,
							RewiredActionId = 301
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonRepeating,
							RewiredActionId = 300
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonHoldingForTime,
							RewiredActionId = 209,
							Parameters = new object[]{1.0f}
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonHoldingForTime,
							RewiredActionId = 359,
							Parameters = new object[]{0.5f}
						},
					new ActionMap
						{
							InputActionEventType = Rewired.InputActionEventType.ButtonHoldingForTime,
							RewiredActionId = 358,
							Parameters = new object[]{0.5f}
						},
				};
	}
}
