/*
 * Decides whether two state value conditions can hold together for an agent by looking up a
 * comparison in a two-level table keyed by each condition's exact runtime type. Init builds the
 * table once, when the class is first used. Add registers each comparison under both type orders,
 * and AddInternal wraps it so it can be called with base-type arguments. Pairs involving Never
 * yield false, Always with anything else yields true, and bounds in the same direction yield true.
 * Opposite bounds and EqualTo compare the agent's target values, with Epsilon tightening strict
 * bounds.
 */
using System;
using System.Collections.Generic;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic {
	public  static class AIAgentStateValueConditionHelper {
		/// <summary>
		/// The outer key is the first condition's type and the inner key is the second's. Init
		/// fills the table before any call can read it, and nothing here changes it afterwards.
		/// </summary>
		private static readonly Dictionary<Type, Dictionary<Type, Func<AnAIAgentStateValueCondition, AnAIAgentStateValueCondition, IAIAgent, bool>>> mDictionary = Init();

		/// <summary>
		/// The lookup uses GetType, so only exactly registered types match. A subclass of a
		/// registered condition, or any unregistered pair, returns false instead of throwing. A
		/// null condition throws at GetType.
		/// </summary>
		public static bool CompatibleTo(AnAIAgentStateValueCondition condition1, AnAIAgentStateValueCondition condition2, IAIAgent aiAgent) {
			Type type1 = condition1.GetType();
			Type type2 = condition2.GetType();

			Dictionary<Type, Func<AnAIAgentStateValueCondition, AnAIAgentStateValueCondition, IAIAgent, bool>> dictionary;
			// A missing first type returns false before the second type is looked at.
			if(!mDictionary.TryGetValue(type1, out dictionary)) {
				return false;
			}

			Func<AnAIAgentStateValueCondition, AnAIAgentStateValueCondition, IAIAgent, bool> func;
			if(!dictionary.TryGetValue(type2, out func)) {
				return false;
			}

			return func(condition1, condition2, aiAgent);
		}

		/// <summary>
		/// Registers all 49 ordered pairs of the seven condition types. Each Add below covers both
		/// orders, so every unordered pair is listed exactly once, 28 calls in all.
		/// </summary>
		private static Dictionary<Type, Dictionary<Type, Func<AnAIAgentStateValueCondition, AnAIAgentStateValueCondition, IAIAgent, bool>>> Init() {
			Dictionary<Type, Dictionary<Type, Func<AnAIAgentStateValueCondition, AnAIAgentStateValueCondition, IAIAgent, bool>>> dictionary =
				new Dictionary<Type, Dictionary<Type, Func<AnAIAgentStateValueCondition, AnAIAgentStateValueCondition, IAIAgent, bool>>>();

			// Two lower bounds, or two upper bounds, can always be met together by a large enough
			// or small enough value, so these pairs return true without reading any target value.
			Add<AIAgentStateValueAtLeast, AIAgentStateValueAtLeast>((a, b, ai) => {
				return true;
			}, dictionary);
			Add<AIAgentStateValueAtLeast, AIAgentStateValueLargerThan>((a, b, ai) => {
				return true;
			}, dictionary);
			Add<AIAgentStateValueAtMost, AIAgentStateValueAtMost>((a, b, ai) => {
				return true;
			}, dictionary);
			Add<AIAgentStateValueAtMost, AIAgentStateValueSmallerThan>((a, b, ai) => {
				return true;
			}, dictionary);
			Add<AIAgentStateValueLargerThan, AIAgentStateValueLargerThan>((a, b, ai) => {
				return true;
			}, dictionary);
			Add<AIAgentStateValueSmallerThan, AIAgentStateValueSmallerThan>((a, b, ai) => {
				return true;
			}, dictionary);
			// Never is incompatible with every condition, including another Never and Always.
			Add<AIAgentStateValueNever, AIAgentStateValueNever>((a, b, ai) => {
				return false;
			}, dictionary);
			Add<AIAgentStateValueNever, AIAgentStateValueAtLeast>((a, b, ai) => {
				return false;
			}, dictionary);
			Add<AIAgentStateValueNever, AIAgentStateValueAtMost>((a, b, ai) => {
				return false;
			}, dictionary);
			Add<AIAgentStateValueNever, AIAgentStateValueSmallerThan>((a, b, ai) => {
				return false;
			}, dictionary);
			Add<AIAgentStateValueNever, AIAgentStateValueLargerThan>((a, b, ai) => {
				return false;
			}, dictionary);
			Add<AIAgentStateValueNever, AIAgentStateValueAlways>((a, b, ai) => {
				return false;
			}, dictionary);
			Add<AIAgentStateValueNever, AIAgentStateValueEqualTo>((a, b, ai) => {
				return false;
			}, dictionary);
			// Always is compatible with every condition except Never, whose pairing above already
			// returns false.
			Add<AIAgentStateValueAlways, AIAgentStateValueAlways>((a, b, ai) => {
				return true;
			}, dictionary);
			Add<AIAgentStateValueAlways, AIAgentStateValueAtLeast>((a, b, ai) => {
				return true;
			}, dictionary);
			Add<AIAgentStateValueAlways, AIAgentStateValueAtMost>((a, b, ai) => {
				return true;
			}, dictionary);
			Add<AIAgentStateValueAlways, AIAgentStateValueSmallerThan>((a, b, ai) => {
				return true;
			}, dictionary);
			Add<AIAgentStateValueAlways, AIAgentStateValueLargerThan>((a, b, ai) => {
				return true;
			}, dictionary);
			Add<AIAgentStateValueAlways, AIAgentStateValueEqualTo>((a, b, ai) => {
				return true;
			}, dictionary);
			Add<AIAgentStateValueEqualTo, AIAgentStateValueEqualTo>(CompareEqualToWithEqualTo, dictionary);



			// The remaining pairs set opposite bounds or an exact value, so compatibility depends
			// on whether the value ranges overlap at the agent's current target values.
			Add<AIAgentStateValueAtLeast, AIAgentStateValueAtMost>(CompareAtLeastWithAtMost, dictionary);
			Add<AIAgentStateValueAtLeast, AIAgentStateValueSmallerThan>(CompareAtLeastWithSmallerThan, dictionary);
			Add<AIAgentStateValueAtLeast, AIAgentStateValueEqualTo>(CompareAtLeastWithEqualTo, dictionary);
			Add<AIAgentStateValueAtMost, AIAgentStateValueLargerThan>(CompareAtMostWithLargerThan, dictionary);
			Add<AIAgentStateValueAtMost, AIAgentStateValueEqualTo>(CompareAtMostWithEqualTo, dictionary);
			Add<AIAgentStateValueLargerThan, AIAgentStateValueSmallerThan>(CompareLargerThanWithSmallerThan, dictionary);
			Add<AIAgentStateValueLargerThan, AIAgentStateValueEqualTo>(CompareLargerThanWithEqualTo, dictionary);
			Add<AIAgentStateValueSmallerThan, AIAgentStateValueEqualTo>(CompareSmallerThanWithEqualTo, dictionary);

			return dictionary;
		}

		/// <summary>
		/// Registers compareFunc for (T1, T2) and a wrapper with swapped arguments for (T2, T1), so
		/// CompatibleTo gives the same answer in either order. When T1 equals T2, the second
		/// registration replaces the first, which matters only if compareFunc is not symmetric.
		/// </summary>
		private static void Add<T1, T2>(Func<T1, T2, IAIAgent, bool> compareFunc,
			Dictionary<Type, Dictionary<Type, Func<AnAIAgentStateValueCondition, AnAIAgentStateValueCondition, IAIAgent, bool>>> dictionary)
			where T1 : AnAIAgentStateValueCondition where T2 : AnAIAgentStateValueCondition {
			AddInternal<T1, T2>(compareFunc, dictionary);
			AddInternal<T2, T1>((a, b, ai) => compareFunc(b, a, ai), dictionary);
		}

		/// <summary>
		/// Requires exact equality of the two target values, with no Epsilon tolerance.
		/// </summary>
		private static bool CompareEqualToWithEqualTo(AIAgentStateValueEqualTo equalTo, AIAgentStateValueEqualTo equalToOther, IAIAgent aiAgent) {
			return equalTo.TargetValue(aiAgent) == equalToOther.TargetValue(aiAgent);
		}

		/// <summary>
		/// Tests overlap of the range from atLeast to atMost: AtLeast 5 with AtMost 5 is true, and
		/// AtLeast 5 with AtMost 4 is false.
		/// </summary>
		private static bool CompareAtLeastWithAtMost(AIAgentStateValueAtLeast atLeast, AIAgentStateValueAtMost atMost, IAIAgent aiAgent) {
			return atMost.TargetValue(aiAgent) >= atLeast.TargetValue(aiAgent);
		}

		private static bool CompareAtLeastWithSmallerThan(AIAgentStateValueAtLeast atLeast, AIAgentStateValueSmallerThan smallerThan, IAIAgent aiAgent) {
			// The strict upper bound is lowered by Epsilon and then treated as inclusive. AtLeast
			// 5 with SmallerThan 6 and Epsilon 1 gives 6 - 1 = 5 >= 5, which is true; with Epsilon
			// 1.5 it gives 4.5, which is false.
			return smallerThan.TargetValue(aiAgent) - smallerThan.Epsilon >= atLeast.TargetValue(aiAgent);
		}

		private static bool CompareAtLeastWithEqualTo(AIAgentStateValueAtLeast atLeast, AIAgentStateValueEqualTo equalTo, IAIAgent aiAgent) {
			return equalTo.TargetValue(aiAgent) >= atLeast.TargetValue(aiAgent);
		}

		private static bool CompareAtMostWithLargerThan(AIAgentStateValueAtMost atMost, AIAgentStateValueLargerThan largerThan, IAIAgent aiAgent) {
			// The strict lower bound is raised by Epsilon and then treated as inclusive:
			// LargerThan 4 with Epsilon 1 against AtMost 5 gives 5 <= 5, which is true.
			return largerThan.TargetValue(aiAgent) + largerThan.Epsilon <= atMost.TargetValue(aiAgent);
		}

		private static bool CompareAtMostWithEqualTo(AIAgentStateValueAtMost atMost, AIAgentStateValueEqualTo equalTo, IAIAgent aiAgent) {
			return equalTo.TargetValue(aiAgent) <= atMost.TargetValue(aiAgent);
		}

		private static bool CompareLargerThanWithSmallerThan(AIAgentStateValueLargerThan largerThan, AIAgentStateValueSmallerThan smallerThan
			, IAIAgent aiAgent) {
			// Both strict bounds are tightened by their own Epsilon. LargerThan 3 with Epsilon 0.5
			// and SmallerThan 4 with Epsilon 0.5 give 3.5 <= 3.5, which is true, so tightened
			// bounds that touch still count as compatible.
			return largerThan.TargetValue(aiAgent) + largerThan.Epsilon <= smallerThan.TargetValue(aiAgent) - smallerThan.Epsilon;
		}

		private static bool CompareLargerThanWithEqualTo(AIAgentStateValueLargerThan largerThan, AIAgentStateValueEqualTo equalTo, IAIAgent aiAgent) {
			// The exact value must clear the raised lower bound: EqualTo 5 against LargerThan 5
			// with Epsilon 0.1 gives 5 >= 5.1, which is false.
			return equalTo.TargetValue(aiAgent) >= largerThan.TargetValue(aiAgent) + largerThan.Epsilon;
		}

		private static bool CompareSmallerThanWithEqualTo(AIAgentStateValueSmallerThan smallerThan, AIAgentStateValueEqualTo equalTo, IAIAgent aiAgent) {
			return equalTo.TargetValue(aiAgent) <= smallerThan.TargetValue(aiAgent) - smallerThan.Epsilon;
		}

		private static void AddInternal<T1, T2>(Func<T1, T2, IAIAgent, bool> compareFunc,
			Dictionary<Type, Dictionary<Type, Func<AnAIAgentStateValueCondition, AnAIAgentStateValueCondition, IAIAgent, bool>>> dictionary)
			where T1 : AnAIAgentStateValueCondition where T2 : AnAIAgentStateValueCondition {
			Dictionary<Type, Func<AnAIAgentStateValueCondition, AnAIAgentStateValueCondition, IAIAgent, bool>> dictionary2;
			// Creates the inner table the first time T1 appears as a first key.
			if(!dictionary.TryGetValue(typeof(T1), out dictionary2)) {
				dictionary2 = new Dictionary<Type, Func<AnAIAgentStateValueCondition, AnAIAgentStateValueCondition, IAIAgent, bool>>();
				dictionary[typeof(T1)] = dictionary2;
			}
			// These casts cannot fail when called through CompatibleTo, because the entry is
			// stored under the exact types T1 and T2 that the lookup keys on.
			dictionary2[typeof(T2)] = (a, b, ai) => compareFunc((T1) a, (T2) b, ai);
		}


	}
}
