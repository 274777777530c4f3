/*
 * Source condition that passes when the source has the status effect with the configured
 * StatusEffectId.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
	public class SourceHasStatusEffectCondition
		: ISourceCondition
	{
		private static SourceHasStatusEffectCondition sInstance;
		/// <summary>
		/// The shared instance starts with StatusEffectId 0. Setting the property on it changes the
		/// value for every caller that uses Instance.
		/// </summary>
		public static SourceHasStatusEffectCondition Instance
		{
			get { return sInstance ?? (sInstance = new SourceHasStatusEffectCondition()); }
		}

		public int StatusEffectId { get; set; }

		[UsedImplicitly]
		public SourceHasStatusEffectCondition()
			: base()
		{
		}

		public bool IsFulfilledBy(ActivityParameters context)
		{
			return context.Source.HasStatusEffect(StatusEffectId);
		}
	}
}
