/*
 * Shows one combat character's health and aether as text and fill bars on a panel loaded from the
 * UI asset at the path given to the base constructor. The constructor wraps each named child
 * element of that panel in a logic object. SetData then takes the character's view model and wires
 * bindings for visibility, starting values, the selection marker and friend/foe colors. It also
 * wires animations that count the numbers and bars toward new values when they change. Dispose
 * releases the animations, if SetData created them, then the bindings, then the base.
 */
namespace RENSAREN.Client.UserInterface.CharacterPanel
{
	using RENSAREN.Client.Interfaces.UserInterface;
	using RENSAREN.Client.Interfaces.UserInterface.CharacterPanel;
	using RENSAREN.Client.Interfaces.ViewModels;
	using RENSAREN.Client.UserInterface;
	using RENSAREN.Client.UserInterface.Animations;
	using RENSAREN.Client.UserInterface.Utilities;

	using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
	using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
	using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
	using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
	using Dalvevio.Unity.LocalizationManagment;
	using Dalvevio.Unity.NGUI.DataBinding;

	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using System.Threading.Tasks;

	using UnityEngine;

	public class CharacterPanelLogic : AParsedUserInterfaceBase, ICharacterPanel
	{
		private const float SHOW_HIDE_DURATION = 0.15f;

		/// <summary>
		/// Duration handed to every Linear animation in BindAnimations when health or aether
		/// changes.
		/// </summary>
		private const float VALUE_CHANGE_DURATION = 0.25f;

		public ILogicPanel CharacterPanel { get; private set; }

		public ILogicGameObject ActiveGroup { get; private set; }
		
		public ILogicTweener AetherHighlightObjectTween { get; private set; }

		public ILogicSprite AetherIndicator { get; private set; }

		public ILogicLabel Aether { get; private set; }

		public ILogicSprite HealthIndicator { get; private set; }

		public ILogicTweener HealthHighlightObjectTween { get; private set; }

		public ILogicLabel Health { get; private set; }

		/// <summary>
		/// Stays null until SetData runs, because the repository needs the update dispatcher from
		/// the UI context.
		/// </summary>
		private AnimationRepository mAnimations;

		/// <summary>
		/// Created with the object, so Dispose can release it even if SetData was never called.
		/// </summary>
		private readonly BindingRepository mBindings = new BindingRepository();

		public CharacterPanelLogic(AssetBundle source = null)
			: base("UserInterface/CombatUI/Panels/CharacterPanel", source)
		{
			this.CreateLogicInstances();
		}

		/// <summary>
		/// CharacterPanel must be built first because every other element takes it as its parent.
		/// Each element is then added both to LogicElementList and to the panel's Children, and
		/// Panel is pointed at the same object for the base class.
		/// </summary>
		private void CreateLogicInstances()
		{
			this.LogicElementList = new List<ILogicElement>();
			this.CharacterPanel = new LogicPanel(null, "/CharacterPanel/CharacterPanel");
			this.Panel = this.CharacterPanel;
			this.ActiveGroup = new LogicGameObject(this.CharacterPanel, "/CharacterPanel/OffsetGroup/ActiveGroup");
			this.LogicElementList.Add(this.ActiveGroup);
			this.CharacterPanel.Children.Add(this.ActiveGroup);
			this.AetherHighlightObjectTween = new LogicTweener(this.CharacterPanel, "/CharacterPanel/OffsetGroup/AetherGroup/AetherHighlightObjectTween");
			this.LogicElementList.Add(this.AetherHighlightObjectTween);
			this.CharacterPanel.Children.Add(this.AetherHighlightObjectTween);
			this.AetherIndicator = new LogicSprite(this.CharacterPanel, "/CharacterPanel/OffsetGroup/AetherGroup/AetherIndicator");
			this.LogicElementList.Add(this.AetherIndicator);
			this.CharacterPanel.Children.Add(this.AetherIndicator);
			this.Aether = new LogicLabel(this.CharacterPanel, "/CharacterPanel/OffsetGroup/AetherGroup/Aether");
			this.LogicElementList.Add(this.Aether);
			this.CharacterPanel.Children.Add(this.Aether);
			this.HealthIndicator = new LogicSprite(this.CharacterPanel, "/CharacterPanel/OffsetGroup/HealthGroup/HealthIndicator");
			this.LogicElementList.Add(this.HealthIndicator);
			this.CharacterPanel.Children.Add(this.HealthIndicator);
			this.HealthHighlightObjectTween = new LogicTweener(this.CharacterPanel, "/CharacterPanel/OffsetGroup/HealthGroup/HealthHighlightObjectTween");
			this.LogicElementList.Add(this.HealthHighlightObjectTween);
			this.CharacterPanel.Children.Add(this.HealthHighlightObjectTween);
			this.Health = new LogicLabel(this.CharacterPanel, "/CharacterPanel/OffsetGroup/HealthGroup/Health");
			this.LogicElementList.Add(this.Health);
			this.CharacterPanel.Children.Add(this.Health);
		}

		/// <summary>
		/// Empty because the constructor already builds all elements.
		/// </summary>
		protected override void InitializeLogicClass()
		{
		}

		public void SetData(ICharacterViewModel viewModel, IObservableValue<ICharacterViewModel> activeCharacter, IObservableValue<bool> isVisible, IUIContext uiContext)
		{
			this.mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

			// Shows the panel only while isVisible is true and health is above zero, so a
			// character at 0 health stays hidden even when the UI is visible.
			this.mBindings.MultiBind(isVisible, viewModel.CurrentHealth, this.Visible(), (v, h) => v && h > 0);

			// These BindOnce calls set the starting values. For 30 of 120 health, the float cast
			// gives a fill of 0.25 instead of the 0 that integer division would give.
			this.mBindings.BindOnce(viewModel.CurrentHealth.Value, this.Health.Text(), v => LocalizationManager.Instance.TranslateText("CharacterPanel_Health", v));
			this.mBindings.BindOnce(viewModel.CurrentHealth.Value, this.HealthIndicator.FillAmount(), h => (float)h / viewModel.MaxHealth.Value);

			this.mBindings.BindOnce(viewModel.CurrentRage.Value, this.Aether.Text(), v => LocalizationManager.Instance.TranslateText("CharacterPanel_Aether", v));
			// The relative rage value is used directly as the bar's fill amount.
			this.mBindings.BindOnce(viewModel.CurrentRageRelative.Value, this.AetherIndicator.FillAmount());

			// Enables ActiveGroup only when the active character is this same view model instance.
			this.mBindings.Bind(activeCharacter, OnCharacterSelected, current => current == viewModel);

			// Colors the health bar by whether the character is one's own, using the shared
			// config.
			Helper.BindFriendFoeColors(this.mBindings, viewModel.IsOwn, this.HealthIndicator, uiContext.Config);

			this.BindAnimations(viewModel);

			// Keeps the connector's x and y but moves it to the scene anchor z offset from the
			// config.
			var connectorPosition = this.CharacterPanel.ConnectorComponent.GameObject.transform.position;
			this.CharacterPanel.ConnectorComponent.GameObject.transform.position = new Vector3(connectorPosition.x, connectorPosition.y, uiContext.Config.SceneAnchorZOffset);

			// Both Initialize calls come after all bindings and animations are registered.
			this.mBindings.Initialize();
			this.mAnimations.Initialize();
		}

		private void OnCharacterSelected(bool selected)
		{
			this.ActiveGroup.IsEnabled = selected;
		}

		/// <summary>
		/// The parameter named activeCharacter is the panel's own view model, passed on from
		/// SetData.
		/// </summary>
		private void BindAnimations(ICharacterViewModel activeCharacter)
		{
			// Fires only when the old and new health differ after both are clamped to
			// 0..MaxHealth. With a maximum of 100, a change from 120 to 150 clamps to 100 both
			// times and does not animate. The text, bar and highlight tween then run in parallel,
			// and Do writes the exact final value as invariant-culture text.
			this.mAnimations.TriggerOn(activeCharacter.CurrentHealth, (o, v) => Math.Max(Math.Min(o, activeCharacter.MaxHealth.Value), 0) != Math.Max(Math.Min(v, activeCharacter.MaxHealth.Value), 0))
				.Parallel(
					c => c.Linear(this.Health.Text(), VALUE_CHANGE_DURATION, (int v) => LocalizationManager.Instance.TranslateText("CharacterPanel_Health", Math.Max(Math.Min(v, activeCharacter.MaxHealth.Value), 0))),
					c => c.Linear(this.HealthIndicator.FillAmount(), VALUE_CHANGE_DURATION, (float v) => Math.Max(Math.Min(v, activeCharacter.MaxHealth.Value), 0f) / activeCharacter.MaxHealth.Value),
	
					c => c.Tween(this.HealthHighlightObjectTween)
				)
				.Do(() => this.Health.Text = LocalizationManager.Instance.TranslateText("CharacterPanel_Health", activeCharacter.CurrentHealth.Value.ToString(CultureInfo.InvariantCulture)));

			// Works like the health chain but clamps to MaxAether. The Linear<int> overload maps
			// the old and new rage to a fill, so 3 of 5 aether gives 0.6.
			this.mAnimations.TriggerOn(activeCharacter.CurrentRage, (o, v) => Math.Max(Math.Min(o, activeCharacter.MaxAether), 0) != Math.Max(Math.Min(v, activeCharacter.MaxAether), 0))
				.Parallel(
					c => c.Linear(this.Aether.Text(), VALUE_CHANGE_DURATION, (int v) => LocalizationManager.Instance.TranslateText("CharacterPanel_Aether", Math.Max(Math.Min(v, activeCharacter.MaxAether), 0))),
					c => c.Linear<int>(this.AetherIndicator.FillAmount(), (o, n) => Math.Max(Math.Min(o, activeCharacter.MaxAether), 0) / (float)(activeCharacter.MaxAether), (o, v) => Math.Max(Math.Min(v, activeCharacter.MaxAether), 0) / (float)activeCharacter.MaxAether, VALUE_CHANGE_DURATION),

					c => c.Tween(this.AetherHighlightObjectTween)
				)
				.Do(() => this.Aether.Text = LocalizationManager.Instance.TranslateText("CharacterPanel_Aether", activeCharacter.CurrentRage.Value.ToString(CultureInfo.InvariantCulture)));

		}

		/// <summary>
		/// mAnimations is null if SetData never ran, hence the check.
		/// </summary>
		public override void Dispose()
		{
			if (this.mAnimations != null)
				this.mAnimations.Dispose();

			this.mBindings.Dispose();

			base.Dispose();
		}
	}
}
