/*
 * Builds the logic-side wrappers for a reward-selection dialog whose interface is loaded from an
 * asset bundle under a fixed resource path. The constructor hands that path and bundle to the base
 * class and then calls CreateLogicInstances, which creates the root panel first and every other
 * element after it. Each other element is registered in two places: the shared LogicElementList
 * and the panel's Children. The dialog has four reward groups (Aether, Attack, Support, Trick),
 * and each group has a button, a shell texture inside the button, a lock group and a lock label.
 * Dispose releases the binding repository before the base class cleans up.
 */
using RENSAREN.Client.Interfaces.UserInterface.SelectMatchRewardDialogPanel;
using RENSAREN.Client.Interfaces.ViewModels.CombatUi;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;

namespace RENSAREN.Client.UserInterface.SelectMatchRewardDialogPanel
{
	public class SelectMatchRewardDialogPanelLogic : AParsedUserInterfaceBase, ISelectMatchRewardDialogPanel
	{
		/// <summary>
		/// Root of the dialog and the only element built with a null parent; CreateLogicInstances
		/// also stores it in the inherited Panel property.
		/// </summary>
		public ILogicPanel SelectMatchRewardDialogPanel { get; private set; }
		/// <summary>
		/// The intro and outro tweeners are plain children of the root panel, not of any reward
		/// group.
		/// </summary>
		public ILogicTweener IntroTween { get; private set; }
		public ILogicTweener OutroTween { get; private set; }
		/// <summary>
		/// Each of the four reward groups repeats this pattern of a button, a shell texture, a lock
		/// group and a lock label, in the same order.
		/// </summary>
		public ILogicButton ButtonAether { get; private set; }
		public ILogicSimpleTexture ShellAether { get; private set; }
		public ILogicGameObject AetherLockGroup { get; private set; }
		public ILogicLabel AetherLockLabel { get; private set; }
		public ILogicLabel Title { get; private set; }
		public ILogicButton ButtonAttack { get; private set; }
		public ILogicSimpleTexture ShellAttack { get; private set; }
		public ILogicGameObject AttackLockGroup { get; private set; }
		public ILogicLabel AttackLockLabel { get; private set; }
		public ILogicButton ButtonSupport { get; private set; }
		public ILogicSimpleTexture ShellSupport { get; private set; }
		public ILogicGameObject SupportLockGroup { get; private set; }
		public ILogicLabel SupportLockLabel { get; private set; }
		public ILogicButton ButtonTrick { get; private set; }
		public ILogicSimpleTexture ShellTrick { get; private set; }
		public ILogicGameObject TrickLockGroup { get; private set; }
		public ILogicLabel TrickLockLabel { get; private set; }

		#region Private properties
		/// <summary>
		/// Created together with the object, so it exists before CreateLogicInstances runs; Dispose
		/// releases it.
		/// </summary>
		readonly Dalvevio.Unity.NGUI.DataBinding.BindingRepository mBindings = new BindingRepository();
		/// <summary>
		/// This and the next two fields have the same types as the SetData parameters.
		/// </summary>
		private IRewardScreenStateViewModel mRewardScreenState;
		private global::System.Action mNext;
		private ILogicRoot mLogicRoot;
		#endregion // Private properties

		/// <summary>
		/// The base constructor runs first with the resource path and bundle, and only then are the
		/// logic elements created.
		/// </summary>
		public SelectMatchRewardDialogPanelLogic(UnityEngine.AssetBundle source)
			: base("UserInterface/CombatUI/Panels/SelectMatchRewardDialogPanel", source)
		{
			CreateLogicInstances();
		}

		/// <summary>
		/// Every element gets the root panel as its parent, whatever its depth in the path. For
		/// example, ShellAether's path lies under ButtonAether, yet its parent is still
		/// SelectMatchRewardDialogPanel.
		/// </summary>
		private void CreateLogicInstances()
		{
			// A new list replaces any earlier one, so only elements added after this line are in
			// LogicElementList.
			LogicElementList = new global::System.Collections.Generic.List<ILogicElement>();
			// The root is created here, before any child, because each later constructor takes it
			// as the parent argument.
			SelectMatchRewardDialogPanel = new LogicPanel(null, "/SelectMatchRewardDialogPanel/SelectMatchRewardDialogPanel");
			// Points the inherited Panel at this same instance, so base-class code that reads
			// Panel uses this root.
			Panel = SelectMatchRewardDialogPanel;
			IntroTween = new LogicTweener(SelectMatchRewardDialogPanel, "/SelectMatchRewardDialogPanel/IntroTween");
			// Each element goes both into the flat list and into the panel's Children; a new
			// element needs both Add calls to match the others.
			LogicElementList.Add(IntroTween);
			SelectMatchRewardDialogPanel.Children.Add(IntroTween);
			OutroTween = new LogicTweener(SelectMatchRewardDialogPanel, "/SelectMatchRewardDialogPanel/OutroTween");
			LogicElementList.Add(OutroTween);
			SelectMatchRewardDialogPanel.Children.Add(OutroTween);
			// Group folders such as ButtonAetherGroup appear only in the path strings and get no
			// logic object of their own.
			ButtonAether = new LogicButton(SelectMatchRewardDialogPanel, "/SelectMatchRewardDialogPanel/ButtonAetherGroup/ButtonAether");
			LogicElementList.Add(ButtonAether);
			SelectMatchRewardDialogPanel.Children.Add(ButtonAether);
			ShellAether = new LogicSimpleTexture(SelectMatchRewardDialogPanel, "/SelectMatchRewardDialogPanel/ButtonAetherGroup/ButtonAether/ShellAether");
			LogicElementList.Add(ShellAether);
			SelectMatchRewardDialogPanel.Children.Add(ShellAether);
			AetherLockGroup = new LogicGameObject(SelectMatchRewardDialogPanel, "/SelectMatchRewardDialogPanel/ButtonAetherGroup/AetherLockGroup");
			LogicElementList.Add(AetherLockGroup);
			SelectMatchRewardDialogPanel.Children.Add(AetherLockGroup);
			AetherLockLabel = new LogicLabel(SelectMatchRewardDialogPanel, "/SelectMatchRewardDialogPanel/ButtonAetherGroup/AetherLockGroup/AetherLockLabel");
			LogicElementList.Add(AetherLockLabel);
			SelectMatchRewardDialogPanel.Children.Add(AetherLockLabel);
			// Title comes between the Aether and Attack groups in creation order, but it still
			// sits directly under the root panel.
			Title = new LogicLabel(SelectMatchRewardDialogPanel, "/SelectMatchRewardDialogPanel/Title");
			LogicElementList.Add(Title);
			SelectMatchRewardDialogPanel.Children.Add(Title);
			ButtonAttack = new LogicButton(SelectMatchRewardDialogPanel, "/SelectMatchRewardDialogPanel/ButtonAttackGroup/ButtonAttack");
			LogicElementList.Add(ButtonAttack);
			SelectMatchRewardDialogPanel.Children.Add(ButtonAttack);
			ShellAttack = new LogicSimpleTexture(SelectMatchRewardDialogPanel, "/SelectMatchRewardDialogPanel/ButtonAttackGroup/ButtonAttack/ShellAttack");
			LogicElementList.Add(ShellAttack);
			SelectMatchRewardDialogPanel.Children.Add(ShellAttack);
			AttackLockGroup = new LogicGameObject(SelectMatchRewardDialogPanel, "/SelectMatchRewardDialogPanel/ButtonAttackGroup/AttackLockGroup");
			LogicElementList.Add(AttackLockGroup);
			SelectMatchRewardDialogPanel.Children.Add(AttackLockGroup);
			AttackLockLabel = new LogicLabel(SelectMatchRewardDialogPanel, "/SelectMatchRewardDialogPanel/ButtonAttackGroup/AttackLockGroup/AttackLockLabel");
			LogicElementList.Add(AttackLockLabel);
			SelectMatchRewardDialogPanel.Children.Add(AttackLockLabel);
			ButtonSupport = new LogicButton(SelectMatchRewardDialogPanel, "/SelectMatchRewardDialogPanel/ButtonSupportGroup/ButtonSupport");
			LogicElementList.Add(ButtonSupport);
			SelectMatchRewardDialogPanel.Children.Add(ButtonSupport);
			ShellSupport = new LogicSimpleTexture(SelectMatchRewardDialogPanel, "/SelectMatchRewardDialogPanel/ButtonSupportGroup/ButtonSupport/ShellSupport");
			LogicElementList.Add(ShellSupport);
			SelectMatchRewardDialogPanel.Children.Add(ShellSupport);
			SupportLockGroup = new LogicGameObject(SelectMatchRewardDialogPanel, "/SelectMatchRewardDialogPanel/ButtonSupportGroup/SupportLockGroup");
			LogicElementList.Add(SupportLockGroup);
			SelectMatchRewardDialogPanel.Children.Add(SupportLockGroup);
			SupportLockLabel = new LogicLabel(SelectMatchRewardDialogPanel, "/SelectMatchRewardDialogPanel/ButtonSupportGroup/SupportLockGroup/SupportLockLabel");
			LogicElementList.Add(SupportLockLabel);
			SelectMatchRewardDialogPanel.Children.Add(SupportLockLabel);
			ButtonTrick = new LogicButton(SelectMatchRewardDialogPanel, "/SelectMatchRewardDialogPanel/ButtonTrickGroup/ButtonTrick");
			LogicElementList.Add(ButtonTrick);
			SelectMatchRewardDialogPanel.Children.Add(ButtonTrick);
			ShellTrick = new LogicSimpleTexture(SelectMatchRewardDialogPanel, "/SelectMatchRewardDialogPanel/ButtonTrickGroup/ButtonTrick/ShellTrick");
			LogicElementList.Add(ShellTrick);
			SelectMatchRewardDialogPanel.Children.Add(ShellTrick);
			TrickLockGroup = new LogicGameObject(SelectMatchRewardDialogPanel, "/SelectMatchRewardDialogPanel/ButtonTrickGroup/TrickLockGroup");
			LogicElementList.Add(TrickLockGroup);
			SelectMatchRewardDialogPanel.Children.Add(TrickLockGroup);
			TrickLockLabel = new LogicLabel(SelectMatchRewardDialogPanel, "/SelectMatchRewardDialogPanel/ButtonTrickGroup/TrickLockGroup/TrickLockLabel");
			LogicElementList.Add(TrickLockLabel);
			SelectMatchRewardDialogPanel.Children.Add(TrickLockLabel);
		}

		/// <summary>
		/// mBindings is released before base.Dispose, so the bindings are gone before the base
		/// class cleans up its part.
		/// </summary>
		public override void Dispose()
		{
			mBindings.Dispose();
			base.Dispose();
		}

		/// <summary>
		/// An override with an empty body; this class adds no setup steps here.
		/// </summary>
		protected override void InitializeLogicClass()
		{
		}

		/// <summary>
		/// Receives the reward screen view model, a parameterless callback and a logic root.
		/// </summary>
		public void SetData(IRewardScreenStateViewModel rewardScreenState, global::System.Action next, ILogicRoot logicRoot)
		{
		}
	}
}
