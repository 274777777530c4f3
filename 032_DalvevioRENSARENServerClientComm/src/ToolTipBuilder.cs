/*
 * Builds tooltip templates by appending localization keys, each tagged with a style and a layout
 * format, to one ITooltipTemplate in call order. ToolTipBuilder holds that template. Every With*
 * and Break call appends to it and returns the same builder, so calls chain, and Build hands the
 * template back as ITooltipTemplateReady. Create starts a builder on a fresh TooltipTemplate. Each
 * static Create* method runs one fixed chain for a kind of skill or weapon and takes only the
 * name, the flavour key, the damage style and, for skills, the bullet points from the caller.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Formats;
using JetBrains.Annotations;
using Object = System.Object;

namespace Dalvevio.RENSAREN.ServerClientCommons
{
	[PublicAPI]
	public class ToolTipBuilder : ITooltipBuilder
	{
		/// <summary>
		/// Receives every appended entry; the builder keeps no list of its own. Anything holding
		/// this template sees each entry as soon as it is appended, including entries appended
		/// after Build.
		/// </summary>
		private readonly ITooltipTemplate mAccumulator;

		/// <summary>
		/// The template is used as given and is not copied. Build can only return it as
		/// ITooltipTemplateReady if it also implements that interface, as TooltipTemplate does.
		/// </summary>
		public ToolTipBuilder(ITooltipTemplate accumulator)
		{
			mAccumulator = accumulator;
		}

		/// <summary>
		/// Appends one entry in Line format. The key is stored as is and is translated only when
		/// the template is resolved. Returns this builder so that calls chain.
		/// </summary>
		public ITooltipBuilder WithLine(string locaref, TooltipFormatManager.Style formatOption)
		{
			mAccumulator.Append(locaref, formatOption, TooltipFormatManager.Format.Line);
			return this;
		}

		/// <summary>
		/// Same as WithLine, but tags the entry as a bullet point.
		/// </summary>
		public ITooltipBuilder WithBulletPoint(string locaref, TooltipFormatManager.Style formatOption)
		{
			mAccumulator.Append(locaref, formatOption, TooltipFormatManager.Format.Bulletpoint);
			return this;
		}

		/// <summary>
		/// Appends each given line as a bullet point in enumeration order. It keeps the line's
		/// LocaRef and Style but replaces its own Format with Bulletpoint. An empty sequence adds
		/// nothing, and the sequence is enumerated once here.
		/// </summary>
		public ITooltipBuilder WithBulletPoints(System.Collections.Generic.IEnumerable<TooltipTemplate.TooltipLine> bulletPoints)
		{
			foreach (var l in bulletPoints)
			{
				mAccumulator.Append(l.LocaRef, l.Style, TooltipFormatManager.Format.Bulletpoint);
			}
			return this;
		}

		/// <summary>
		/// Appends the flavour entry and then a Break with Style.None, so flavour text always
		/// closes its section and callers need no Break of their own after it.
		/// </summary>
		public ITooltipBuilder WithFlavourText(string locaref, TooltipFormatManager.Style formatOption)
		{
			mAccumulator.Append(locaref, formatOption, TooltipFormatManager.Format.Flavortext);
			return this.Break();
		}

		/// <summary>
		/// A break carries an empty key, so only its format and style mark it; the style defaults
		/// to None.
		/// </summary>
		public ITooltipBuilder Break(TooltipFormatManager.Style formatOption = TooltipFormatManager.Style.None)
		{
			mAccumulator.Append(string.Empty, formatOption, TooltipFormatManager.Format.Break);
			return this;
		}

		/// <summary>
		/// Uses an as cast, so the result is the same template object and not a copy, or null when
		/// the template does not implement ITooltipTemplateReady. Appending through this builder
		/// after Build still changes the returned template.
		/// </summary>
		public ITooltipTemplateReady Build()
		{
			return mAccumulator as ITooltipTemplateReady;
		}

		/// <summary>
		/// Each call gets its own TooltipTemplate, so tooltips built from separate Create calls
		/// share no entries.
		/// </summary>
		public static ITooltipBuilder Create()
		{
			return new ToolTipBuilder(new TooltipTemplate());
		}

		/// <summary>
		/// Skill layout: the name as header, then damage, cooldown and ammo lines, a break, the
		/// flavour key as a plain line, another break and the bullet points. For example, three
		/// bullet points give 4 lines, a break, 1 line, a break and 3 bullets, 10 entries in all.
		/// The flavour key goes through WithLine, so it is in Line format and adds no break of its
		/// own.
		/// </summary>
		public static ITooltipTemplateReady CreateSkillTooltip(string locaName, TooltipFormatManager.Style damageStyle, string locaFlavor, System.Collections.Generic.IEnumerable<TooltipTemplate.TooltipLine> bulletPoints)
		{
			return Create()
				.WithLine(locaName, TooltipFormatManager.Style.Header)
				.WithLine("DynamicTooltip.Damage.MinMax", damageStyle)
				.WithLine("DynamicTooltip.Cooldown", TooltipFormatManager.Style.Cooldown)
				.WithLine("DynamicTooltip.Ammo", TooltipFormatManager.Style.Ammo)
				.Break()
				.WithLine(locaFlavor, TooltipFormatManager.Style.None)
				.Break()
				.WithBulletPoints(bulletPoints)
				.Build();
		}

		/// <summary>
		/// Same layout as CreateSkillTooltip, with the endurance key in place of the ammo key; that
		/// line keeps the Ammo style.
		/// </summary>
		public static ITooltipTemplateReady CreateSkillTooltipWithEndurance(string locaName, TooltipFormatManager.Style damageStyle, string locaFlavor, System.Collections.Generic.IEnumerable<TooltipTemplate.TooltipLine> bulletPoints)
		{
			return Create()
				.WithLine(locaName, TooltipFormatManager.Style.Header)
				.WithLine("DynamicTooltip.Damage.MinMax", damageStyle)
				.WithLine("DynamicTooltip.Cooldown", TooltipFormatManager.Style.Cooldown)
				.WithLine("DynamicTooltip.Endurance", TooltipFormatManager.Style.Ammo)
				.Break()
				.WithLine(locaFlavor, TooltipFormatManager.Style.None)
				.Break()
				.WithBulletPoints(bulletPoints)
				.Build();
		}

		/// <summary>
		/// Same layout as CreateSkillTooltip, with the consumable ammo key as the fourth line.
		/// </summary>
		public static ITooltipTemplateReady CreateConsumableSkillTooltip(string locaName, TooltipFormatManager.Style damageStyle, string locaFlavor, IEnumerable<TooltipTemplate.TooltipLine> bulletPoints)
		{
			return Create()
				.WithLine(locaName, TooltipFormatManager.Style.Header)
				.WithLine("DynamicTooltip.Damage.MinMax", damageStyle)
				.WithLine("DynamicTooltip.Cooldown", TooltipFormatManager.Style.Cooldown)
				.WithLine("DynamicTooltip.AmmoConsumable", TooltipFormatManager.Style.Ammo)
				.Break()
				.WithLine(locaFlavor, TooltipFormatManager.Style.None)
				.Break()
				.WithBulletPoints(bulletPoints)
				.Build();
		}


		/// <summary>
		/// Weapon layouts put the flavour right under the header and the stats after one break.
		/// This one has no range line and ends with the summon power line in DamageMagic style.
		/// </summary>
		public static ITooltipTemplateReady CreateWeaponWithSpiritPower(string locaName, TooltipFormatManager.Style damageStyle, string locaFlavor)
		{
			return Create()
					.WithLine(locaName, TooltipFormatManager.Style.Header)
					.WithLine(locaFlavor, TooltipFormatManager.Style.None)
					.Break()
					.WithLine("DynamicTooltip.Damage.MinMax", damageStyle)
					.WithLine("DynamicTooltip.Accuracy", TooltipFormatManager.Style.None)
					.WithLine("DynamicTooltip.CTC", TooltipFormatManager.Style.None)
					.WithLine("DynamicTooltip.CritMod", TooltipFormatManager.Style.None)
					.WithLine("DynamicTooltip.SummonPower", TooltipFormatManager.Style.DamageMagic)
					.Build();
		}

		/// <summary>
		/// Header, flavour and a break. Then damage in the given style (physical by default),
		/// accuracy, range, CTC and crit modifier. Then a second break and the weapon ammo line.
		/// </summary>
		public static ITooltipTemplateReady CreateWeaponToolTipAutomatics(string locaName, string locaFlavor, TooltipFormatManager.Style damageStyle = TooltipFormatManager.Style.DamagePhysical)
		{
			return Create()
					.WithLine(locaName, TooltipFormatManager.Style.Header)
					.WithLine(locaFlavor, TooltipFormatManager.Style.None)
					.Break()
					.WithLine("DynamicTooltip.Damage.MinMax", damageStyle)
					.WithLine("DynamicTooltip.Accuracy", TooltipFormatManager.Style.None)
					.WithLine("DynamicTooltip.Range", TooltipFormatManager.Style.None)
					.WithLine("DynamicTooltip.CTC", TooltipFormatManager.Style.None)
					.WithLine("DynamicTooltip.CritMod", TooltipFormatManager.Style.None)
					.Break()
					.WithLine("DynamicTooltip.WeaponAmmo", TooltipFormatManager.Style.None)
					.Build();
        }

		/// <summary>
		/// Builds the same entry sequence as CreateWeaponToolTipAutomatics.
		/// </summary>
		public static ITooltipTemplateReady CreateWeaponToolTipPistols(string locaName, string locaFlavor, TooltipFormatManager.Style damageStyle = TooltipFormatManager.Style.DamagePhysical)
		{
			return Create()
					.WithLine(locaName, TooltipFormatManager.Style.Header)
					.WithLine(locaFlavor, TooltipFormatManager.Style.None)
					.Break()
					.WithLine("DynamicTooltip.Damage.MinMax", damageStyle)
					.WithLine("DynamicTooltip.Accuracy", TooltipFormatManager.Style.None)
					.WithLine("DynamicTooltip.Range", TooltipFormatManager.Style.None)
					.WithLine("DynamicTooltip.CTC", TooltipFormatManager.Style.None)
					.WithLine("DynamicTooltip.CritMod", TooltipFormatManager.Style.None)
					.Break()
					.WithLine("DynamicTooltip.WeaponAmmo", TooltipFormatManager.Style.None)
					.Build();
		}

		/// <summary>
		/// Builds the same entry sequence as CreateWeaponToolTipAutomatics.
		/// </summary>
		public static ITooltipTemplateReady CreateWeaponToolTipShotguns(string locaName, string locaFlavor, TooltipFormatManager.Style damageStyle = TooltipFormatManager.Style.DamagePhysical)
		{
			return Create()
					.WithLine(locaName, TooltipFormatManager.Style.Header)
					.WithLine(locaFlavor, TooltipFormatManager.Style.None)
					.Break()
					.WithLine("DynamicTooltip.Damage.MinMax", damageStyle)
					.WithLine("DynamicTooltip.Accuracy", TooltipFormatManager.Style.None)
					.WithLine("DynamicTooltip.Range", TooltipFormatManager.Style.None)
					.WithLine("DynamicTooltip.CTC", TooltipFormatManager.Style.None)
					.WithLine("DynamicTooltip.CritMod", TooltipFormatManager.Style.None)
					.Break()
					.WithLine("DynamicTooltip.WeaponAmmo", TooltipFormatManager.Style.None)
					.Build();
		}


		/// <summary>
		/// Same as the automatics layout, except that damage defaults to DamageMagic and the line
		/// after the last break is summon power instead of weapon ammo.
		/// </summary>
		public static ITooltipTemplateReady CreateWeaponToolTipConjuring(string locaName, string locaFlavor, TooltipFormatManager.Style damageStyle = TooltipFormatManager.Style.DamageMagic)
		{
			return Create()
				   .WithLine(locaName, TooltipFormatManager.Style.Header)
				   .WithLine(locaFlavor, TooltipFormatManager.Style.None)
				   .Break()
				   .WithLine("DynamicTooltip.Damage.MinMax", damageStyle)
				   .WithLine("DynamicTooltip.Accuracy", TooltipFormatManager.Style.None)
				   .WithLine("DynamicTooltip.Range", TooltipFormatManager.Style.None)
				   .WithLine("DynamicTooltip.CTC", TooltipFormatManager.Style.None)
				   .WithLine("DynamicTooltip.CritMod", TooltipFormatManager.Style.None)
				   .Break()
				   .WithLine("DynamicTooltip.SummonPower", TooltipFormatManager.Style.None)
				   .Build();
		}

		/// <summary>
		/// Stat block without a range line and with no trailing section: damage, accuracy, CTC and
		/// crit modifier.
		/// </summary>
		public static ITooltipTemplateReady CreateWeaponToolTipBearSpirit(string locaName, string locaFlavor, TooltipFormatManager.Style damageStyle = TooltipFormatManager.Style.DamagePhysical)
		{
			return Create()
				   .WithLine(locaName, TooltipFormatManager.Style.Header)
				   .WithLine(locaFlavor, TooltipFormatManager.Style.None)
				   .Break()
				   .WithLine("DynamicTooltip.Damage.MinMax", damageStyle)
				   .WithLine("DynamicTooltip.Accuracy", TooltipFormatManager.Style.None)
				   .WithLine("DynamicTooltip.CTC", TooltipFormatManager.Style.None)
				   .WithLine("DynamicTooltip.CritMod", TooltipFormatManager.Style.None)
				   .Build();
		}
		/// <summary>
		/// Same entry sequence as CreateWeaponToolTipBearSpirit.
		/// </summary>
		public static ITooltipTemplateReady CreateWeaponToolTipWolfSpirit(string locaName, string locaFlavor, TooltipFormatManager.Style damageStyle = TooltipFormatManager.Style.DamagePhysical)
		{
			return Create()
				   .WithLine(locaName, TooltipFormatManager.Style.Header)
				   .WithLine(locaFlavor, TooltipFormatManager.Style.None)
				   .Break()
				   .WithLine("DynamicTooltip.Damage.MinMax", damageStyle)
				   .WithLine("DynamicTooltip.Accuracy", TooltipFormatManager.Style.None)
				   .WithLine("DynamicTooltip.CTC", TooltipFormatManager.Style.None)
				   .WithLine("DynamicTooltip.CritMod", TooltipFormatManager.Style.None)
				   .Build();
		}
		/// <summary>
		/// Adds a to-hit modifier line in its own section between the flavour and the stat block;
		/// damage defaults to DamageMagic.
		/// </summary>
		public static ITooltipTemplateReady CreateWeaponToolTipAirSpirit(string locaName, string locaFlavor, TooltipFormatManager.Style damageStyle = TooltipFormatManager.Style.DamageMagic)
		{
			return Create()
				   .WithLine(locaName, TooltipFormatManager.Style.Header)
				   .WithLine(locaFlavor, TooltipFormatManager.Style.None)
				   .Break()
				   .WithLine("DynamicTooltip.ToHitModifier", TooltipFormatManager.Style.None)
				   .Break()
				   .WithLine("DynamicTooltip.Damage.MinMax", damageStyle)
				   .WithLine("DynamicTooltip.Accuracy", TooltipFormatManager.Style.None)
				   .WithLine("DynamicTooltip.Range", TooltipFormatManager.Style.None)
				   .WithLine("DynamicTooltip.CTC", TooltipFormatManager.Style.None)
				   .WithLine("DynamicTooltip.CritMod", TooltipFormatManager.Style.None)
				   .Build();
		}
		/// <summary>
		/// Header, flavour and a break, then five stat lines: damage, accuracy, range, CTC and crit
		/// modifier. Damage defaults to DamageMagic.
		/// </summary>
		public static ITooltipTemplateReady CreateWeaponToolTipSpellcasting(string locaName, string locaFlavor, TooltipFormatManager.Style damageStyle = TooltipFormatManager.Style.DamageMagic)
		{
			return Create()
				   .WithLine(locaName, TooltipFormatManager.Style.Header)
				   .WithLine(locaFlavor, TooltipFormatManager.Style.None)
				   .Break()
				   .WithLine("DynamicTooltip.Damage.MinMax", damageStyle)
				   .WithLine("DynamicTooltip.Accuracy", TooltipFormatManager.Style.None)
				   .WithLine("DynamicTooltip.Range", TooltipFormatManager.Style.None)
				   .WithLine("DynamicTooltip.CTC", TooltipFormatManager.Style.None)
				   .WithLine("DynamicTooltip.CritMod", TooltipFormatManager.Style.None)
				   .Build();
		}
		/// <summary>
		/// Same five stat lines as CreateWeaponToolTipSpellcasting, with damage defaulting to
		/// DamagePhysical.
		/// </summary>
		public static ITooltipTemplateReady CreateWeaponToolTipBlades(string locaName, string locaFlavor, TooltipFormatManager.Style damageStyle = TooltipFormatManager.Style.DamagePhysical)
		{
			return Create()
				   .WithLine(locaName, TooltipFormatManager.Style.Header)
				   .WithLine(locaFlavor, TooltipFormatManager.Style.None)
				   .Break()
				   .WithLine("DynamicTooltip.Damage.MinMax", damageStyle)
				   .WithLine("DynamicTooltip.Accuracy", TooltipFormatManager.Style.None)
				   .WithLine("DynamicTooltip.Range", TooltipFormatManager.Style.None)
				   .WithLine("DynamicTooltip.CTC", TooltipFormatManager.Style.None)
				   .WithLine("DynamicTooltip.CritMod", TooltipFormatManager.Style.None)
				   .Build();
		}
		/// <summary>
		/// Same entry sequence as CreateWeaponToolTipBlades.
		/// </summary>
		public static ITooltipTemplateReady CreateWeaponToolTipBlunt(string locaName, string locaFlavor, TooltipFormatManager.Style damageStyle = TooltipFormatManager.Style.DamagePhysical)
		{
			return Create()
				   .WithLine(locaName, TooltipFormatManager.Style.Header)
				   .WithLine(locaFlavor, TooltipFormatManager.Style.None)
				   .Break()
				   .WithLine("DynamicTooltip.Damage.MinMax", damageStyle)
				   .WithLine("DynamicTooltip.Accuracy", TooltipFormatManager.Style.None)
				   .WithLine("DynamicTooltip.Range", TooltipFormatManager.Style.None)
				   .WithLine("DynamicTooltip.CTC", TooltipFormatManager.Style.None)
				   .WithLine("DynamicTooltip.CritMod", TooltipFormatManager.Style.None)
				   .Build();
		}
		/// <summary>
		/// Same stat block as CreateWeaponToolTipBlades; only the default damage style differs,
		/// DamageTech.
		/// </summary>
		public static ITooltipTemplateReady CreateWeaponToolTipHacking(string locaName, string locaFlavor, TooltipFormatManager.Style damageStyle = TooltipFormatManager.Style.DamageTech)
		{
			return Create()
				   .WithLine(locaName, TooltipFormatManager.Style.Header)
				   .WithLine(locaFlavor, TooltipFormatManager.Style.None)
				   .Break()
				   .WithLine("DynamicTooltip.Damage.MinMax", damageStyle)
				   .WithLine("DynamicTooltip.Accuracy", TooltipFormatManager.Style.None)
				   .WithLine("DynamicTooltip.Range", TooltipFormatManager.Style.None)
				   .WithLine("DynamicTooltip.CTC", TooltipFormatManager.Style.None)
				   .WithLine("DynamicTooltip.CritMod", TooltipFormatManager.Style.None)
				   .Build();
		}
		/// <summary>
		/// After the header, flavour and break, this shows only the combatsoft and ECM power lines,
		/// so no damage line is appended.
		/// </summary>
		public static ITooltipTemplateReady CreateWeaponToolTipRigging(string locaName, string locaFlavor, TooltipFormatManager.Style damageStyle = TooltipFormatManager.Style.DamagePhysical)
		{
			return Create()
				   .WithLine(locaName, TooltipFormatManager.Style.Header)
				   .WithLine(locaFlavor, TooltipFormatManager.Style.None)
				   .Break()
				   .WithLine("DynamicTooltip.CombatsoftPower", TooltipFormatManager.Style.None)
				   .WithLine("DynamicTooltip.ECMsoftPower", TooltipFormatManager.Style.None)
				   .Build();
		}

		/// <summary>
		/// Same entry sequence as CreateWeaponToolTipAirSpirit, except that damage defaults to
		/// DamagePhysical.
		/// </summary>
		public static ITooltipTemplateReady CreateWeaponToolTipCombatDrone(string locaName, string locaFlavor, TooltipFormatManager.Style damageStyle = TooltipFormatManager.Style.DamagePhysical)
		{
			return Create()
				   .WithLine(locaName, TooltipFormatManager.Style.Header)
				   .WithLine(locaFlavor, TooltipFormatManager.Style.None)
				   .Break()
				   .WithLine("DynamicTooltip.ToHitModifier", TooltipFormatManager.Style.None)
				   .Break()
				   .WithLine("DynamicTooltip.Damage.MinMax", damageStyle)
				   .WithLine("DynamicTooltip.Accuracy", TooltipFormatManager.Style.None)
				   .WithLine("DynamicTooltip.Range", TooltipFormatManager.Style.None)
				   .WithLine("DynamicTooltip.CTC", TooltipFormatManager.Style.None)
				   .WithLine("DynamicTooltip.CritMod", TooltipFormatManager.Style.None)
				   .Build();
		}

		/// <summary>
		/// Same entry sequence as CreateWeaponToolTipBlades.
		/// </summary>
		public static ITooltipTemplateReady CreateWeaponToolTipRenrakuDrone(string locaName, string locaFlavor, TooltipFormatManager.Style damageStyle = TooltipFormatManager.Style.DamagePhysical)
		{
			return Create()
				   .WithLine(locaName, TooltipFormatManager.Style.Header)
				   .WithLine(locaFlavor, TooltipFormatManager.Style.None)
				   .Break()
				   .WithLine("DynamicTooltip.Damage.MinMax", damageStyle)
				   .WithLine("DynamicTooltip.Accuracy", TooltipFormatManager.Style.None)
				   .WithLine("DynamicTooltip.Range", TooltipFormatManager.Style.None)
				   .WithLine("DynamicTooltip.CTC", TooltipFormatManager.Style.None)
				   .WithLine("DynamicTooltip.CritMod", TooltipFormatManager.Style.None)
				   .Build();
		}
	}
}
