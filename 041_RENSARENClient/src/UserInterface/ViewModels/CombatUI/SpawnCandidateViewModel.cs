/*
 * Presents a character spawn candidate's static data as observable view models, so that the combat
 * UI's character and skill views can bind to a character that is not yet in play. Every value is
 * read from the candidate's character and skin data at construction and does not change
 * afterwards. Select, ShowStats and DontShowStats do not keep their own state: they pass this
 * instance to the selection callback and the character selection view model given to the
 * constructor. StaticDataSkillViewModel wraps one skill's data in the same way, with its enabled
 * and requirement flags fixed to true.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Spawning;
using RENSAREN.Client.UserInterface.Observables;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ViewModels.CombatUI
{
	public class SpawnCandidateViewModel : ISpawnCandidateViewModel, ICharacterViewModel
	{
		public SpawnCandidateViewModel(CharacterSpawnCandidate info, Action<ISpawnCandidateViewModel> selectCandidate, ICharacterSelectionViewModel characterSelection)
		{
			mInfo = info;
			mSelectCandidate = selectCandidate;
			mCharacterSelection = characterSelection;
			// Both properties point to one ObservableInt instance, so the candidate is shown at
			// full hitpoints, and a write through either property would be seen through the other.
			CurrentHealth = MaxHealth = new ObservableInt(info.CharacterData.Hitpoints);
			MovementRange = new ObservableInt(info.CharacterData.MovementRange);
			CurrentRageRelative = new ObservableFloat(0);
			CurrentRage = new ObservableInt(0);
			Name = info.SkinData.DisplayName;
			Icon = info.SkinData.Icon;
			InitiativeOrder = new ObservableInt(0);
			CurrentActions = new ObservableInt(0);
			GameObject = new ObservableGameObject();
			// Skills must hold at least three entries. They are mapped by position: index 0 is the
			// normal skill, 1 the super skill and 2 the ultimate skill.
			NormalSkill = new StaticDataSkillViewModel(info.CharacterData.Skills[0]);
			SuperSkill = new StaticDataSkillViewModel(info.CharacterData.Skills[1]);
			UltimateSkill = new StaticDataSkillViewModel(info.CharacterData.Skills[2]);
			IsOwn = true;
			Info = CharacterSpawnCandidateExtensions.ToSpawnCandidateInfo(info);
			Skin = "_01";
		}

		public IFactionData Faction { get { return mInfo.CharacterData.Faction; } }

		/// <summary>
		/// Returns the instance itself, because this class also implements ICharacterViewModel.
		/// </summary>
		public ICharacterViewModel Character
		{
			get { return this; }
		}

		public SpawnCandidateInfo Info { get; private set; }

		/// <summary>
		/// Nothing in this class writes this flag, and Select does not set it either. Its value
		/// comes only from code that holds the observable.
		/// </summary>
		private readonly IObservableVariable<bool> mIsSelected = new ObservableBool();

		public IObservableVariable<bool> IsSelected
		{
			get { return mIsSelected; }
		}

		public void Select()
		{
			// Hands this candidate to the callback from the constructor, and the owner of that
			// callback decides what selecting means.
			mSelectCandidate(this);
		}

		public void Dispose()
		{
		}

		public IObservableValue<int> CurrentHealth { get; private set; }

		public IObservableValue<int> MaxHealth { get; private set; }

		public IObservableValue<int> MovementRange { get; private set; }

		public IObservableValue<float> CurrentRageRelative { get; private set; }

		public IObservableValue<int> CurrentRage { get; private set; }

		public string Name { get; private set; }

		public string Icon { get; private set; }

		public IObservableValue<int> InitiativeOrder { get; private set; }

		public IObservableValue<int> CurrentActions { get; private set; }

		public IObservableValue<GameObject> GameObject { get; private set; }

		public ISkillViewModel NormalSkill { get; private set; }

		public ISkillViewModel SuperSkill { get; private set; }

		public ISkillViewModel UltimateSkill { get; private set; }

		public bool IsOwn { get; private set; }

		public string Skin { get; private set; }

		private readonly CharacterSpawnCandidate mInfo;

		public int MaxAether { get; private set; }
		private readonly Action<ISpawnCandidateViewModel> mSelectCandidate;
		private readonly ICharacterSelectionViewModel mCharacterSelection;

		/// <summary>
		/// Builds a new sequence from the character data on every read, so callers that enumerate
		/// it more than once rebuild it each time.
		/// </summary>
		public IEnumerable<StatusValue> StatusValues { get { return StatusValuesUtilities.StatusValues(mInfo.CharacterData); } }

		public void ShowStats()
		{
			// Adds this candidate as a shown-character override. DontShowStats must be called
			// later to remove it again, for example on hover enter and hover exit.
			mCharacterSelection.AddShownCharacterOverride(this);
		}

		public void DontShowStats()
		{
			mCharacterSelection.RemoveShownCharacterOverride(this);
		}
	}

	/// <summary>
	/// Skill view model built from static skill data for a character that has not spawned. Its
	/// values are copied once, and ToggleActivation does nothing.
	/// </summary>
	public class StaticDataSkillViewModel : ISkillViewModel
	{
		public StaticDataSkillViewModel(ISkillData data)
		{
			// The skill's AetherCosts value is exposed here under the name RageCosts.
			RageCosts = new ObservableInt(data.AetherCosts);
			Damage = new ObservableInt(data.Damage);
			AttackRange = new ObservableInt(data.AttackRange);
			CriticalDamage = new ObservableInt(data.CriticalDamage);
			IsEnabled = new ObservableBool(true);
			AreRequirementsFullfilled = new ObservableBool(true);
			Name = data.Name;
			Description = data.Description;
			Icon = data.Icon;
			IsOwn = true;
			Id = data.Id;
			// Starts holding null, since a candidate has no runtime skill data yet.
			SelectedSkillData = new ObservableRuntimeSkillData(null);
		}

		public void Dispose()
		{
		}

		public IObservableValue<int> RageCosts { get; private set; }

		public IObservableValue<int> Damage { get; private set; }

		public IObservableValue<int> AttackRange { get; private set; }

		public IObservableValue<int> CriticalDamage { get; private set; }

		public IObservableValue<bool> IsEnabled { get; private set; }

		public IObservableValue<IAttackPatternViewModel> AttackPattern { get; private set; }

		public string Name { get; private set; }

		public string Description { get; private set; }

		public string Icon { get; private set; }

		public bool IsOwn { get; private set; }

		public IObservableValue<bool> AreRequirementsFullfilled { get; private set; }

		public void ToggleActivation()
		{
		}

		public bool IsAvailable { get { return true; } }

		public ulong Id { get; private set; }

		public IObservableValue<RuntimeSkillData> SelectedSkillData { get; private set; }
	}
}
