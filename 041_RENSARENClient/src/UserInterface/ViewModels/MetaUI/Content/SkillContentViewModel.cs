/*
 * Copies the values of an ISkillData into flat, settable properties that a skill display can bind
 * to. The constructor reads each value once, so later changes to the source data are not reflected
 * here unless the properties are set again.
 */
namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content {
	#region Using directives

	using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
	using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

	#endregion

	/// <summary>
	/// A generic implementation of <see cref="T:RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content.ISkillContentViewModel"/>.
	/// </summary>
	public class SkillContentViewModel : ISkillContentViewModel {
		#region Constructors

		/// <summary>
		/// Creates an instance of <see cref="T:RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content.SkillContentViewModel"/>.
		/// </summary>
		/// <param name="skillData">The data that describes the skill.</param>
		public SkillContentViewModel(ISkillData skillData) {
			// A null skillData throws a NullReferenceException here, before any property is set.
			this.Name = skillData.Name;
			this.AetherCosts = skillData.AetherCosts;
			this.AttackRange = skillData.AttackRange;
			this.Icon = skillData.Icon;
			this.Description = skillData.Description;
			// Only the category's name is kept, and a null Category throws at this point.
			this.Category = skillData.Category.Name;
			// Flattens the attack pattern's line-of-sight flag into a single bool, and a null
			// AttackPattern throws at this point.
			this.LineOfSightRequired = skillData.AttackPattern.LineOfSightRequired;
			this.Damage = skillData.Damage;
			this.CriticalDamage = skillData.CriticalDamage;
			this.Strength = skillData.Strength;
		}

		#endregion
		#region Properties

		/// <inheritdoc />
		public bool LineOfSightRequired { get; set; }

		/// <inheritdoc />
		public string Category { get; set; }

		/// <inheritdoc />
		public string Icon { get; set; }

		/// <inheritdoc />
		public string Description { get; set; }

		/// <inheritdoc />
		public string Name { get; set; }

		/// <inheritdoc />
		public int AetherCosts { get; set; }

		/// <inheritdoc />
		public int AttackRange { get; set; }

		/// <inheritdoc />
		public int Damage { get; set; }

		/// <inheritdoc />
		public int CriticalDamage { get; set; }

		/// <inheritdoc />
		public float Strength { get; set; }

		#endregion
	}
}
