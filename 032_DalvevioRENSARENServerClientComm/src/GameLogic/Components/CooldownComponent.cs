/*
 * Tracks an integer cooldown counter per skill id, creating a zero counter the first time most
 * methods look a skill up. Cooldown.Modify adds a delta and clamps at zero, and a skill counts as
 * on cooldown whenever its counter is nonzero. IncreaseCooldown throws InvalidOperationException
 * while the skill is still cooling down, whereas ModifyCooldown and ModifyCooldowns accept any
 * delta. Only the dictionary is tagged for savegames, and Instantiate returns an empty component,
 * not a copy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using FullSerializer;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components {
	[fsIgnoreIEnumberable]
	public class CooldownComponent : IEnumerable<KeyValuePair<int, CooldownComponent.Cooldown>>, IInstantiableComponent {
		public class Cooldown {
			public int Current { get; private set; }
			public bool OnCooldown { get { return Current != 0; } }

			/// <summary>
			/// Example: Current 3 with delta -5 gives -2, which is clamped to 0, so the counter
			/// never goes negative.
			/// </summary>
			public void Modify(int delta) {
				Current += delta;
				if ( Current < 0 ) {
					Current = 0;
				}
			}

			public Cooldown VerifyIfIncreaseIsAllowed( int skillId ) {
				if ( OnCooldown ) {
					throw new InvalidOperationException($"Skill '{skillId}' already on cooldown" );
				}
				return this;
			}
		}

		[IncludeInSavegame]
		readonly Dictionary<int, Cooldown> mCooldowns = new Dictionary<int, Cooldown>();

		[UsedImplicitly]
		public CooldownComponent() {}


		public IEnumerator<KeyValuePair<int, Cooldown>> GetEnumerator() {
			return mCooldowns.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}

		public object Instantiate() {
			return new CooldownComponent();
		}

		/// <summary>
		/// Unknown skills get a zero entry here as a side effect, so they then show up in
		/// enumeration and in ModifyCooldowns.
		/// </summary>
		public bool IsSkillOnCooldown(int skillId) {
			return GetOrAddCooldown( skillId ).OnCooldown;
		}

		private Cooldown GetOrAddCooldown(int skillId) {
			if(!mCooldowns.ContainsKey( skillId )) {
				mCooldowns[skillId] = new Cooldown();
			}
			return mCooldowns[skillId];
		}

		public void IncreaseCooldown(int skillId, int cooldownIncrease) {
			GetOrAddCooldown( skillId )
				.VerifyIfIncreaseIsAllowed( skillId )
				.Modify( cooldownIncrease );
		}

		public void ModifyCooldowns( int delta ) {
			foreach ( var cooldown in mCooldowns.Values ) {
				cooldown.Modify( delta );
			}
		}

		public void ModifyCooldown( int skillId, int delta ) {
			GetOrAddCooldown( skillId ).Modify( delta );
		}

		/// <summary>
		/// Reads without inserting, and returns null both for unknown skills and for zero counters,
		/// so it never yields 0.
		/// </summary>
		public int? GetCooldown(int skill) {
			if(!mCooldowns.ContainsKey(skill)) {
				return null;
			}

			if(!mCooldowns[skill].OnCooldown) {
				return null;
			}

			return mCooldowns[skill].Current;
		}
	}
}
