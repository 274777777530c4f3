/*
 * Builds floating combat numbers. A static table maps each FloatingTextStyle to a creator that
 * formats an amount with a sign: heal and aether gain get a plus, and every other style gets a
 * minus. CreateFloatingText passes the absolute amount to the matching creator. It then sets the
 * origin to the target's _floating anchor, sets the style, and hands the data to the target to
 * display.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Core.Compability.Time;
using RENSAREN.Core.Compability.Timing;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Interfaces;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using RENSAREN.UnityCommons.Interfaces.Visualization.Utilities;
using RENSAREN.Content.TechArt;
using UnityEngine;


namespace RENSAREN.Content.Utilities
{
	public class FloatingTextUtilities
	{
		/// <summary>
		/// The static constructor runs once before first use, so the table is filled before any
		/// lookup.
		/// </summary>
		static FloatingTextUtilities()
		{
			var dictionary = new Dictionary<FloatingTextStyle, Func<int, FloatingTextData>>(new AotCompatibleComparer<FloatingTextStyle>())
			{
				{FloatingTextStyle.Heal, CreateHealData},
				{FloatingTextStyle.Damage, CreateDamageData},
				{FloatingTextStyle.AetherGain, CreateAetherGainData},
				{FloatingTextStyle.AetherLoss, CreateAetherLossData},
				{FloatingTextStyle.Squash, CreateSquashData},
				{FloatingTextStyle.Collision, CreateCollisionData},
				{FloatingTextStyle.Hatred, CreateHatredData},
				{FloatingTextStyle.Backup, CreateBackupData},
				};

			sStyleCreators = dictionary;
		}

		/// <summary>
		/// Filled once by the static constructor and only read afterwards.
		/// </summary>
		private static readonly Dictionary<FloatingTextStyle, Func<int, FloatingTextData>> sStyleCreators;

		/// <summary>
		/// Each creator sets only Text; CreateFloatingText then fills in Origin and Style.
		/// </summary>
		private static FloatingTextData CreateBackupData(int backup)
		{
			return new FloatingTextData
				{
					Text = string.Format("-{0}", backup),
				};
		}

		private static FloatingTextData CreateCollisionData(int collision)
		{
			return new FloatingTextData
				{
					Text = string.Format("-{0}", collision),
				};
		}

		private static FloatingTextData CreateSquashData(int squash)
		{
			return new FloatingTextData
				{
					Text = string.Format("-{0}", squash),
				};
		}

		private static FloatingTextData CreateHatredData(int hatred)
		{
			return new FloatingTextData
				{
					Text = string.Format("-{0}", hatred),
				};
		}

		private static FloatingTextData CreateAetherLossData(int aetherLoss)
		{
			return new FloatingTextData
				{
					Text = string.Format("-{0}", aetherLoss),
				};
		}

		private static FloatingTextData CreateAetherGainData(int aetherGain)
		{
			return new FloatingTextData
				{
					Text = string.Format("+{0}", aetherGain),
				};
		}

		private static FloatingTextData CreateDamageData(int damage)
		{
			return new FloatingTextData
				{
					Text = string.Format("-{0}", damage),
				};
		}

		private static FloatingTextData CreateHealData(int healAmount)
		{
			return new FloatingTextData
				{
					Text = string.Format("+{0}", healAmount),
				};
		}

		public static void CreateFloatingText(UnityCommons.Interfaces.Visualization.ITimelineEntity target, int amount, FloatingTextStyle style)
		{
			// The target's GameObject must carry a CharacterAnchorPoints component, otherwise this
			// call chain throws.
			GameObject anchorPoint = target.GameObject.GetComponent<CharacterAnchorPoints>().FindAnchor("_floating")
				.gameObject;                       //find the head or floating object

			// Math.Abs strips the sign so the creator chooses it: an amount of -7 shows as -7 for
			// Damage and +7 for Heal. A style missing from the table throws KeyNotFoundException,
			// and int.MinValue makes Math.Abs throw OverflowException.
			FloatingTextData data = sStyleCreators[style].Invoke(Math.Abs(amount));
			data.Origin = anchorPoint;
			data.Style = style;
			target.ShowFloatingText(data);
		}
	}
}
