/*
 * Builds the logic objects for a character sheet panel: labels for damage, health, movement and
 * pattern, plus a pattern icon sprite. The constructor hands the resource path and asset bundle to
 * the base and then calls CreateLogicInstances. That method makes a root panel with a null parent,
 * sets it as Panel, and creates each child with the root as parent, although the child paths nest
 * under OffsetGroup and CharacterSkillGroup. Each child is added to both LogicElementList and the
 * panel's Children. SetData reads one character view model and one skill view model, passes their
 * values and target labels to a single binding helper, and then initializes the bindings.
 * IconPattern is created and exposed, but SetData does not bind it.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.Utilities;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.InfoCharacterSheetPanel
{
	/// <summary>
	/// Represents the logic component for <c>MetaUI/Panels/InfoCharacterSheetPanel</c> user interface.
	/// </summary>
	public class InfoCharacterSheetPanelLogic : AParsedUserInterfaceBase, RENSAREN.Client.Interfaces.UserInterface.InfoCharacterSheetPanel.IInfoCharacterSheetPanel
	{
		#region Fields

		/// <summary>
		/// Holds the bindings that SetData creates; Dispose releases them before the base class is
		/// disposed.
		/// </summary>
		private readonly BindingRepository mBindings = new BindingRepository();

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the InfoCharacterSheetPanelLogic class.
		/// </summary>
		/// <param name="source">The AssetBundle.</param>
		public InfoCharacterSheetPanelLogic(AssetBundle source)
			: base("UserInterface/MetaUI/Panels/InfoCharacterSheetPanel", source)
		{
			// All six properties are assigned here, before SetData can read the labels.
			CreateLogicInstances();
		}

		#endregion

		#region Methods

		private void CreateLogicInstances()
		{
			LogicElementList = new List<Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicElement>();
			this.InfoCharacterSheetPanel = new LogicPanel(null, "/InfoCharacterSheetPanel/InfoCharacterSheetPanel");
			// Panel is the base-class handle to the root element, so it must point at the same
			// object as the property.
			Panel = this.InfoCharacterSheetPanel;
			TextDamage = new LogicLabel(this.InfoCharacterSheetPanel, "/InfoCharacterSheetPanel/OffsetGroup/CharacterSkillGroup/DamageGroup/TextDamage");
			LogicElementList.Add(TextDamage);
			this.InfoCharacterSheetPanel.Children.Add(TextDamage);
			TextHealth = new LogicLabel(this.InfoCharacterSheetPanel, "/InfoCharacterSheetPanel/OffsetGroup/CharacterSkillGroup/HealthGroup/TextHealth");
			LogicElementList.Add(TextHealth);
			this.InfoCharacterSheetPanel.Children.Add(TextHealth);
			TextMovement = new LogicLabel(this.InfoCharacterSheetPanel, "/InfoCharacterSheetPanel/OffsetGroup/CharacterSkillGroup/MovementGroup/TextMovement");
			LogicElementList.Add(TextMovement);
			this.InfoCharacterSheetPanel.Children.Add(TextMovement);
			IconPattern = new LogicSprite(this.InfoCharacterSheetPanel, "/InfoCharacterSheetPanel/OffsetGroup/CharacterSkillGroup/PatternGroup/IconPattern");
			LogicElementList.Add(IconPattern);
			this.InfoCharacterSheetPanel.Children.Add(IconPattern);
			TextPattern = new LogicLabel(this.InfoCharacterSheetPanel, "/InfoCharacterSheetPanel/OffsetGroup/CharacterSkillGroup/PatternGroup/TextPattern");
			LogicElementList.Add(TextPattern);
			this.InfoCharacterSheetPanel.Children.Add(TextPattern);
		}

		/// <summary>
		/// The bindings are released first, and then base.Dispose runs.
		/// </summary>
		public override void Dispose()
		{
			mBindings.Dispose();
			base.Dispose();
		}

		/// <summary>
		/// No initilization logic is necessary.
		/// </summary>
		protected override void InitializeLogicClass()
		{
		}

		#endregion

		#region IInfoCharacterSheetPanel Implementation
		
		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicPanel InfoCharacterSheetPanel { get; private set; }

		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicLabel TextDamage { get; private set; }

		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicLabel TextHealth { get; private set; }

		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicLabel TextMovement { get; private set; }

		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSprite IconPattern { get; private set; }

		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicLabel TextPattern { get; private set; }
		
		/// <summary>
		/// Both arguments are dereferenced without a check, so a null viewModel or skillData throws
		/// a NullReferenceException.
		/// </summary>
		public void SetData(ICharacterContentViewModel viewModel, ISkillContentViewModel skillData)
		{
			// The values pair with labels in this order: Hitpoints goes to TextHealth and
			// MovementRange to TextMovement. Damage and CriticalDamage both go to TextDamage, and
			// AttackRange goes to TextPattern.
			mBindings.BindInfoCharacterSheet(viewModel.Hitpoints, TextHealth, viewModel.MovementRange, TextMovement, skillData.Damage, skillData.CriticalDamage, TextDamage, skillData.AttackRange, TextPattern);
			// Initialize is called once, after the helper has registered all of its bindings.
			mBindings.Initialize();
		}

		#endregion
	}
}
