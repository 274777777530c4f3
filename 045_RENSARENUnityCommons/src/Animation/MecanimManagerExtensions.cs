/*
 * Turns a parameter name and an integer value into a transition on an IMecanimManager.
 * FireStateChange and PlayAnimationClip differ only in whether the parameter's persistent or
 * momentary setter is used. ResetIntoRootState restores speed 1, sets every known parameter except
 * Health and Interrupt to 0, sets Interrupt to 1 and waits for the default state.
 */
namespace RENSAREN.UnityCommons.Animation
{
		using System;
		using System.Collections.Generic;
		using System.Linq;
		using Interfaces.Animation;
		using Interfaces.Animation.Parameter;
		using Parameter;

		public static class MecanimManagerExtensions
		{
			private const String INTERRUPT_VARIABLE_NAME = "Interrupt";

			public static void FireStateChange (this IMecanimManager self, string animationType, int transistionId,
			                                    Action callback)
			{
				var setter = self [animationType].GetPersistentSetter (transistionId);
				self.SetNewTransition (self.TransitionFactory.CreateAnimationTransition (setter, callback, false));
			}

			public static void PlayAnimationClip (this IMecanimManager self, string animationType, int transistionId,
			                                      Action callback)
			{
				var setter = self [animationType].GetMomentarySetter (transistionId);
				self.SetNewTransition (self.TransitionFactory.CreateAnimationTransition (setter, callback, false));
			}

			/// <summary>
			/// Interrupt is skipped here because it receives its own setter, with value 1 instead
			/// of 0.
			/// </summary>
			static readonly HashSet<String> sIgnoredOnReset = new HashSet<string> {"Health", INTERRUPT_VARIABLE_NAME};

			public static void ResetIntoRootState (this IMecanimManager self, Action action)
			{
				self.Utilities.AnimationSpeed = 1;
				// ToList finishes enumerating AnimationParameters before self[Interrupt] is read,
				// which may create and add that parameter.
				var setters =
					self.AnimationParameters.Where (p => !sIgnoredOnReset.Contains (p))
					    .Select (p => self[p])
					    .Select (p => p.GetPersistentSetter (0))
					    .ToList ();
				setters.Add (self[INTERRUPT_VARIABLE_NAME].GetMomentarySetter (1));
				self.SetNewTransition (
				                       self.TransitionFactory.CreateDefaultStateTransition (
				                                                                            new MultipleAnimationParameterSetter (
				                                                                                                                  setters.
				                                                                                                                  ToArray ()),
				                                                                            action, false));
			}
		}
}
