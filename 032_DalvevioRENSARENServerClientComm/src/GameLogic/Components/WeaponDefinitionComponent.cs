/*
 * Holds fixed weapon settings: equip and inactive anchors, kill timeline paths, stat modifiers, a
 * tooltip, sound and prefab names, timing, caliber, grenade and type ids, and a recoil setting.
 * Every property is tagged to stay out of savegames, so values reach each new instance only
 * through Instantiate. Instantiate gives the three nullable lists fresh list copies but shares the
 * InactiveWeaponAnchors list and the tooltip object with the source.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Formats;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using FullSerializer;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components {

	public class WeaponDefinitionComponent : IInstantiableComponent {
		const string DEATH_PATH = "Timelines/Death/";
		/// <summary>
		/// Resolves to "Timelines/Death/DeathDefaultTimeline".
		/// </summary>
		public const string DeathDefaultTimeline = DEATH_PATH + "DeathDefaultTimeline";
		
		[IgnoreInSavegame]
		public List<string> InactiveWeaponAnchors { get; set; } = new List<string>();

		[IgnoreInSavegame]
		public string EquipAnchor { get; set; } = "handR";
		/// <summary>
		/// No default: these lists stay null until set, and Instantiate keeps null as null.
		/// </summary>
		[IgnoreInSavegame]
		public List<string> KillTimelinePrefabPaths { get; set; }

		[IgnoreInSavegame]
		public List<string> CriticalKillTimelinePrefabPaths { get; set; }

		/// <summary>
		/// Built once when the type initializes and shared by every user of the field.
		/// </summary>
		public static readonly ITooltipTemplateReady EmptyTooltip = ToolTipBuilder.Create().Break( TooltipFormatManager.Style.None ).Build();

		[IgnoreInSavegame]
		public List<StatusValueModifier> StatusValueModifiers { get; set; }
		
		[IgnoreInSavegame]
		public ITooltipTemplateReady DynamicTooltip { get; set; }
		
		[IgnoreInSavegame]
		public string ShootSound { get; set; }
		[IgnoreInSavegame]
		public string ClickSound { get; set; }

		[IgnoreInSavegame]
		public string ReloadSound { get; set; }
		[IgnoreInSavegame]
		public string MuzzleFlashPrefab { get; set; }
		[IgnoreInSavegame]
		public string ProjectilePrefab { get; set; }
		/// <summary>
		/// Stays 0 unless a definition sets it.
		/// </summary>
		[IgnoreInSavegame]
		public float FireIntervall { get; set; } = 0f;
		[IgnoreInSavegame]
		public int Caliber { get; set; }
		[IgnoreInSavegame]
		public int Grenade { get; set; }
		[IgnoreInSavegame]
		public int WeaponType { get; set; }
		[IgnoreInSavegame]
		public string AudioShootEvent { get; set; }
		[IgnoreInSavegame]
		public RecoilSettingIds RecoilSettingId { get; set; }
		[IgnoreInSavegame]
		public float PrepareTime { get; set; }
		[IgnoreInSavegame]
		public float ProjectileSpeed { get; set; }
		/// <summary>
		/// Defaults to true unless a definition sets it.
		/// </summary>
		[IgnoreInSavegame]
		public bool ShouldLeftHandBePinned { get; set; } = true;

		[UsedImplicitly]
		public WeaponDefinitionComponent() {}

		/// <summary>
		/// The list copies are shallow, so the StatusValueModifier entries are shared. A new
		/// property must be added here too, or copies fall back to its default.
		/// </summary>
		public object Instantiate() {
			return new WeaponDefinitionComponent {
				InactiveWeaponAnchors = this.InactiveWeaponAnchors,
				KillTimelinePrefabPaths = this.KillTimelinePrefabPaths != null ? new List<string>( this.KillTimelinePrefabPaths ) : null,
				CriticalKillTimelinePrefabPaths = this.CriticalKillTimelinePrefabPaths != null ? new List<string>( this.CriticalKillTimelinePrefabPaths ) : null,
				StatusValueModifiers = this.StatusValueModifiers != null ? new List<StatusValueModifier>( this.StatusValueModifiers ) : null,
				DynamicTooltip = this.DynamicTooltip,
				ShootSound = this.ShootSound,
				ClickSound = this.ClickSound,
				ReloadSound = this.ReloadSound,
				MuzzleFlashPrefab = this.MuzzleFlashPrefab,
				ProjectilePrefab = this.ProjectilePrefab,
				FireIntervall = this.FireIntervall,
				EquipAnchor = this.EquipAnchor,
				Caliber = this.Caliber,
				Grenade = this.Grenade,
				WeaponType = this.WeaponType,
				AudioShootEvent = this.AudioShootEvent,
				RecoilSettingId = this.RecoilSettingId,
				PrepareTime = this.PrepareTime,
				ProjectileSpeed = this.ProjectileSpeed,
				ShouldLeftHandBePinned = this.ShouldLeftHandBePinned
			};
		}
	}
}
