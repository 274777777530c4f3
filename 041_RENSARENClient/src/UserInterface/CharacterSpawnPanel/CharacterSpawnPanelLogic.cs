/*
 * Drives a combat panel of up to six character spawn buttons from a spawn-selection view model.
 * The constructor builds logic wrappers for each slot's scale group, button and icon; SetData must
 * then be called to bind them. Each time the selection changes, candidates are mapped to fixed
 * slots, empty slots are hidden, and each filled slot gets click, tooltip, icon and scale
 * bindings. Hovering a slot shows that character's stats and sets a shared skill-description flag,
 * and selection state is shown by enlarging the selected slot.
 */
namespace RENSAREN.Client.UserInterface.CharacterSpawnPanel
{
	using System.Linq;

	using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
	using Dalvevio.Unity.NGUI.DataBinding;
	using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
	using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;

	using RENSAREN.Client.Interfaces.ViewModels;
	using RENSAREN.Client.Interfaces.UserInterface;
	using RENSAREN.Client.Interfaces.UserInterface.CharacterSpawnPanel;

	using RENSAREN.Client.UserInterface.Animations;
	using RENSAREN.Client.UserInterface.Utilities;

	public partial class CharacterSpawnPanelLogic : AParsedUserInterfaceBase, ICharacterSpawnPanel
	{
	    #region Fields

	    /// <summary>
	    /// Scale of a slot whose candidate is not selected; OnSpawnCandidateChanged picks between
	    /// this and ACTIVE_SCALE.
	    /// </summary>
	    private const float INACTIVE_SCALE = 0.8f;
	    private const float ACTIVE_SCALE = 1f;

	    /// <summary>
	    /// Top-level bindings created in SetData; the selection callback gets its own
	    /// BindingRepository argument, and all per-slot bindings go there, not here.
	    /// </summary>
	    private readonly BindingRepository mBindings = new BindingRepository();

	    private AnimationRepository mAnimations;

	    /// <summary>
	    /// Shared flag supplied by the caller, set true while a slot's tooltip is active and false
	    /// when it ends.
	    /// </summary>
	    private ObservableBool mShowSkillDescriptions;

	    /// <summary>
	    /// Kept from SetData so each slot's candidate binding can use its UpdateDispatcher.
	    /// </summary>
	    private IUIContext mUIContext;
	    #endregion

	    #region Constructors
		/// <summary>
		/// The path names the panel resource to load, optionally from the given asset bundle; the
		/// logic wrappers are created immediately so the properties are usable before SetData.
		/// </summary>
		public CharacterSpawnPanelLogic(UnityEngine.AssetBundle source = null) : base("UserInterface/CombatUI/Panels/CharacterSpawnPanel", source)
		{
			CreateLogicInstances();
		}

		private void CreateLogicInstances()
		{
			// Each wrapper is added both to LogicElementList and to the panel's Children. The
			// hierarchy paths nest the icon under the button under the scale group, so scaling a
			// scale group scales its button and icon too.
			LogicElementList = new System.Collections.Generic.List<ILogicElement>();
			CharacterSpawnPanel = new LogicPanel(null, "/CharacterSpawnPanel/CharacterSpawnPanel");
			Panel = CharacterSpawnPanel;
			ScaleGroupActive = new LogicGameObject(CharacterSpawnPanel, "/CharacterSpawnPanel/ContentGroup/ActiveCharacterGroup/ScaleGroupActive");
			LogicElementList.Add(ScaleGroupActive);
			CharacterSpawnPanel.Children.Add(ScaleGroupActive);
			ButtonActive = new LogicButton(CharacterSpawnPanel, "/CharacterSpawnPanel/ContentGroup/ActiveCharacterGroup/ScaleGroupActive/ButtonScaleGroup/ButtonActive");
			LogicElementList.Add(ButtonActive);
			CharacterSpawnPanel.Children.Add(ButtonActive);
			IconActive = new LogicSimpleTexture(CharacterSpawnPanel, "/CharacterSpawnPanel/ContentGroup/ActiveCharacterGroup/ScaleGroupActive/ButtonScaleGroup/ButtonActive/IconActive");
			LogicElementList.Add(IconActive);
			CharacterSpawnPanel.Children.Add(IconActive);
			ScaleGroupBottom01 = new LogicGameObject(CharacterSpawnPanel, "/CharacterSpawnPanel/ContentGroup/CharacterBottom01Group/ScaleGroupBottom01");
			LogicElementList.Add(ScaleGroupBottom01);
			CharacterSpawnPanel.Children.Add(ScaleGroupBottom01);
			ButtonBottom01 = new LogicButton(CharacterSpawnPanel, "/CharacterSpawnPanel/ContentGroup/CharacterBottom01Group/ScaleGroupBottom01/ButtonScaleGroup/ButtonBottom01");
			LogicElementList.Add(ButtonBottom01);
			CharacterSpawnPanel.Children.Add(ButtonBottom01);
			IconBottom01 = new LogicSimpleTexture(CharacterSpawnPanel, "/CharacterSpawnPanel/ContentGroup/CharacterBottom01Group/ScaleGroupBottom01/ButtonScaleGroup/ButtonBottom01/IconBottom01");
			LogicElementList.Add(IconBottom01);
			CharacterSpawnPanel.Children.Add(IconBottom01);
			ScaleGroupBottom02 = new LogicGameObject(CharacterSpawnPanel, "/CharacterSpawnPanel/ContentGroup/CharacterBottom02Group/ScaleGroupBottom02");
			LogicElementList.Add(ScaleGroupBottom02);
			CharacterSpawnPanel.Children.Add(ScaleGroupBottom02);
			ButtonBottom02 = new LogicButton(CharacterSpawnPanel, "/CharacterSpawnPanel/ContentGroup/CharacterBottom02Group/ScaleGroupBottom02/ButtonScaleGroup/ButtonBottom02");
			LogicElementList.Add(ButtonBottom02);
			CharacterSpawnPanel.Children.Add(ButtonBottom02);
			IconBottom02 = new LogicSimpleTexture(CharacterSpawnPanel, "/CharacterSpawnPanel/ContentGroup/CharacterBottom02Group/ScaleGroupBottom02/ButtonScaleGroup/ButtonBottom02/IconBottom02");
			LogicElementList.Add(IconBottom02);
			CharacterSpawnPanel.Children.Add(IconBottom02);
			ScaleGroupSlot06 = new LogicGameObject(CharacterSpawnPanel, "/CharacterSpawnPanel/ContentGroup/CharacterSlot06Group/ScaleGroupSlot06");
			LogicElementList.Add(ScaleGroupSlot06);
			CharacterSpawnPanel.Children.Add(ScaleGroupSlot06);
			ButtonSlot06 = new LogicButton(CharacterSpawnPanel, "/CharacterSpawnPanel/ContentGroup/CharacterSlot06Group/ScaleGroupSlot06/ButtonScaleGroup/ButtonSlot06");
			LogicElementList.Add(ButtonSlot06);
			CharacterSpawnPanel.Children.Add(ButtonSlot06);
			IconSlot06 = new LogicSimpleTexture(CharacterSpawnPanel, "/CharacterSpawnPanel/ContentGroup/CharacterSlot06Group/ScaleGroupSlot06/ButtonScaleGroup/ButtonSlot06/IconSlot06");
			LogicElementList.Add(IconSlot06);
			CharacterSpawnPanel.Children.Add(IconSlot06);
			ScaleGroupTop01 = new LogicGameObject(CharacterSpawnPanel, "/CharacterSpawnPanel/ContentGroup/CharacterTop01Group/ScaleGroupTop01");
			LogicElementList.Add(ScaleGroupTop01);
			CharacterSpawnPanel.Children.Add(ScaleGroupTop01);
			ButtonTop01 = new LogicButton(CharacterSpawnPanel, "/CharacterSpawnPanel/ContentGroup/CharacterTop01Group/ScaleGroupTop01/ButtonScaleGroup/ButtonTop01");
			LogicElementList.Add(ButtonTop01);
			CharacterSpawnPanel.Children.Add(ButtonTop01);
			IconTop01 = new LogicSimpleTexture(CharacterSpawnPanel, "/CharacterSpawnPanel/ContentGroup/CharacterTop01Group/ScaleGroupTop01/ButtonScaleGroup/ButtonTop01/IconTop01");
			LogicElementList.Add(IconTop01);
			CharacterSpawnPanel.Children.Add(IconTop01);
			ScaleGroupTop02 = new LogicGameObject(CharacterSpawnPanel, "/CharacterSpawnPanel/ContentGroup/CharacterTop02Group/ScaleGroupTop02");
			LogicElementList.Add(ScaleGroupTop02);
			CharacterSpawnPanel.Children.Add(ScaleGroupTop02);
			ButtonTop02 = new LogicButton(CharacterSpawnPanel, "/CharacterSpawnPanel/ContentGroup/CharacterTop02Group/ScaleGroupTop02/ButtonScaleGroup/ButtonTop02");
			LogicElementList.Add(ButtonTop02);
			CharacterSpawnPanel.Children.Add(ButtonTop02);
			IconTop02 = new LogicSimpleTexture(CharacterSpawnPanel, "/CharacterSpawnPanel/ContentGroup/CharacterTop02Group/ScaleGroupTop02/ButtonScaleGroup/ButtonTop02/IconTop02");
			LogicElementList.Add(IconTop02);
			CharacterSpawnPanel.Children.Add(IconTop02);
		}
		#endregion

		#region Properties
		public ILogicPanel CharacterSpawnPanel { get; private set; }
		public ILogicGameObject ScaleGroupActive { get; private set; }
		public ILogicButton ButtonActive { get; private set; }
		public ILogicSimpleTexture IconActive { get; private set; }
		public ILogicGameObject ScaleGroupBottom01 { get; private set; }
		public ILogicButton ButtonBottom01 { get; private set; }
		public ILogicSimpleTexture IconBottom01 { get; private set; }
		public ILogicGameObject ScaleGroupBottom02 { get; private set; }
		public ILogicButton ButtonBottom02 { get; private set; }
		public ILogicSimpleTexture IconBottom02 { get; private set; }
		public ILogicGameObject ScaleGroupSlot06 { get; private set; }
		public ILogicButton ButtonSlot06 { get; private set; }
		public ILogicSimpleTexture IconSlot06 { get; private set; }
		public ILogicGameObject ScaleGroupTop01 { get; private set; }
		public ILogicButton ButtonTop01 { get; private set; }
		public ILogicSimpleTexture IconTop01 { get; private set; }
		public ILogicGameObject ScaleGroupTop02 { get; private set; }
		public ILogicButton ButtonTop02 { get; private set; }
		public ILogicSimpleTexture IconTop02 { get; private set; }
		#endregion

		/// <summary>
		/// No work here; all setup happens in the constructor and SetData.
		/// </summary>
		protected override void InitializeLogicClass()
		{
		}

        /// <summary>
        /// Order matters: mUIContext and mShowSkillDescriptions must be stored before bindings are
        /// registered, because the slot callbacks read them, and both repositories are initialized
        /// only after all bindings exist. mAnimations is created only here, so Dispose relies on
        /// SetData having run.
        /// </summary>
        public void SetData(IObservableValue<ISpawnSelectionViewModel> spawnSelection, ObservableBool showSkillDescriptions, IUIContext uiContext)
        {
            mUIContext = uiContext;
            mShowSkillDescriptions = showSkillDescriptions;
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

            // Called with the same selection before the selection binding is registered.
            BindFadeInFadeOut(spawnSelection);

            // OnSpawnSelectionChanged runs for each non-null selection value.
            mBindings.BindHierarchicalNotNull(spawnSelection, OnSpawnSelectionChanged);

            mBindings.Initialize();
            mAnimations.Initialize();
        }

        /// <summary>
        /// Maps candidate indices to fixed slots: 0 to Active, 1 to Top01, 2 to Bottom01, 3 to
        /// Top02, 4 to Bottom02 and 5 to Slot06. ElementAtOrDefault returns null past the end, so
        /// with three candidates Top02, Bottom02 and Slot06 get null and are hidden; candidates
        /// beyond index 5 are ignored.
        /// </summary>
        private void OnSpawnSelectionChanged(ISpawnSelectionViewModel spawnSelection, BindingRepository bindings)
        {
            SetupSpawnData(bindings, spawnSelection.Candidates.ElementAtOrDefault(3), ScaleGroupTop02, ButtonTop02, IconTop02);
            SetupSpawnData(bindings, spawnSelection.Candidates.ElementAtOrDefault(1), ScaleGroupTop01, ButtonTop01, IconTop01);
            SetupSpawnData(bindings, spawnSelection.Candidates.ElementAtOrDefault(0), ScaleGroupActive, ButtonActive, IconActive);
            SetupSpawnData(bindings, spawnSelection.Candidates.ElementAtOrDefault(2), ScaleGroupBottom01, ButtonBottom01, IconBottom01);
            SetupSpawnData(bindings, spawnSelection.Candidates.ElementAtOrDefault(4), ScaleGroupBottom02, ButtonBottom02, IconBottom02);
            SetupSpawnData(bindings, spawnSelection.Candidates.ElementAtOrDefault(5), ScaleGroupSlot06, ButtonSlot06, IconSlot06);
        }

		/// <summary>
		/// Sets up one slot: visibility for every slot, and the candidate binding only when a
		/// candidate exists.
		/// </summary>
		private void SetupSpawnData(BindingRepository bindings, IObservableValue<ISpawnCandidateViewModel> spawnCandidate, ILogicGameObject scaleGroup, ILogicButton button, ILogicSimpleTexture icon)
		{
			// The NotNull check is on the observable wrapper, not on the candidate it holds, so a
			// slot stays visible whenever the list has an entry at its index.
			bindings.BindOnce(spawnCandidate, scaleGroup.Visible(), Is<IObservableValue<ISpawnCandidateViewModel>>.NotNull);
			
			// Null means no candidate at this index; the slot is only hidden and gets no click,
			// icon or scale bindings.
			if (spawnCandidate != null)
			{
				// The callback's third argument is not used; the slot's UI elements are captured
				// from this call instead.
				bindings.BindHierarchicalNotNull(spawnCandidate,
				                                 (v, b, a) => OnSpawnCandidateChanged(v, b, scaleGroup, button, icon),
				                                 mUIContext.UpdateDispatcher);
			}
		}

        /// <summary>
        /// Registers all of a slot's per-candidate bindings in the repository passed by the
        /// hierarchical binding.
        /// </summary>
        private void OnSpawnCandidateChanged(ISpawnCandidateViewModel candidate, BindingRepository bindings, ILogicGameObject scaleGroup, ILogicButton button, ILogicSimpleTexture icon)
        {
            bindings.Click(button, candidate.Select);
			// The tooltip callback receives whether the tooltip is starting or ending.
			bindings.Tooltip(button, b => OnToolTip(b, candidate));

            // The icon path is converted by IconPathes.Button before being applied and is bound
            // with BindOnce, unlike IsSelected below, which uses Bind.
            bindings.BindOnce(candidate.Character.Icon, icon.Texture(), IconPathes.Button);

            // Example: a selected candidate gives scale 1, an unselected one 0.8.
            bindings.Bind(candidate.IsSelected, scaleGroup.Scale(),
                          selected => selected ? ACTIVE_SCALE : INACTIVE_SCALE);
        }

	    /// <summary>
	    /// Steps run in mirrored order: on enter, stats are shown before the flag is set; on leave,
	    /// the flag is cleared before stats are hidden.
	    /// </summary>
	    private void OnToolTip(bool enter, ISpawnCandidateViewModel candidate)
	    {
	        if (enter)
	        {
                candidate.Character.ShowStats();
	            mShowSkillDescriptions.Value = true;
	        }
	        else
	        {
	            mShowSkillDescriptions.Value = false;
                candidate.Character.DontShowStats();
	        }
	    }

		/// <summary>
		/// Animations and bindings are disposed before the base class.
		/// </summary>
		public override void Dispose()
		{
		    mAnimations.Dispose();
            mBindings.Dispose();
			base.Dispose();
		}
	}
}
