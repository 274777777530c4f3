/*
 * Builds a trophy panel that groups achievements by faction and shows them either as an overview
 * or as a paged list for one faction. The overview has one progress slider and label per faction;
 * each faction tab pages through that faction's achievements. The constructor creates the logic
 * elements from their prefab paths. The InitializeLogicClass override maps faction IDs to border
 * objects. SetData must then supply the view models, the grid and the UI context: it groups
 * achievements by faction, binds the overview, builds the tabs, binds paging and opens the
 * overview. Switching tabs replaces the paging view model's observed collection, and Dispose
 * releases the animations, bindings and per-faction collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.FactionTabPanel;
using RENSAREN.Client.Interfaces.UserInterface.FactionTrophiesFramePanel;
using RENSAREN.Client.Interfaces.UserInterface.Paging;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using UnityEngine;
using Factions = RENSAREN.ServerClientCommons.Interfaces.Gameworld.GameLogicIDs.Factions;

namespace RENSAREN.Client.UserInterface.FactionTrophiesFramePanel
{
	public class FactionTrophiesFramePanelLogic : AParsedUserInterfaceBase, IFactionTrophiesFramePanel
	{

		#region IFactionTrophiesFramePanel implementation

		/// <summary>
		/// Root panel of the prefab; CreateLogicInstances also assigns it to the base Panel, and
		/// every other element is registered as its child.
		/// </summary>
		public ILogicPanel FactionTrophiesFramePanel { get; private set; }
		public ILogicTweener IntroTween { get; private set; }
		public ILogicTweener OutroTween { get; private set; }
		public ILogicTable TabsTable { get; private set; }
		public ILogicLabel PagingText { get; private set; }

		//Overview
		public ILogicGameObject OverviewGroup { get; private set; }
		/// <summary>
		/// Slider and label pairs, one pair per faction, filled once by BindOverviewSlider with
		/// completed/total counts.
		/// </summary>
		public ILogicSlider SliderGen { get; private set; }
		public ILogicLabel LabelGen { get; private set; }
		public ILogicSlider SliderAej { get; private set; }
		public ILogicLabel LabelAej { get; private set; }
		public ILogicSlider SliderAp { get; private set; }
		public ILogicLabel LabelAp { get; private set; }
		public ILogicSlider SliderCla { get; private set; }
		public ILogicLabel LabelCla { get; private set; }
		public ILogicSlider SliderCog { get; private set; }
		public ILogicLabel LabelCog { get; private set; }
		public ILogicSlider SliderEss { get; private set; }
		public ILogicLabel LabelEss { get; private set; }
		public ILogicSlider SliderInc { get; private set; }
		public ILogicLabel LabelInc { get; private set; }

		//BorderGroup
		public ILogicGameObject FactionBorderGroup { get; private set; }
		/// <summary>
		/// Per-faction border objects; mFactionBorders links each to a faction ID so that
		/// SetFactionBorder can show exactly one of them.
		/// </summary>
		public ILogicGameObject BorderAEJGroup { get; private set; }
		public ILogicGameObject BorderAPGroup { get; private set; }
		public ILogicGameObject BorderCLAGroup { get; private set; }
		public ILogicGameObject BorderCOGGroup { get; private set; }
		public ILogicGameObject BorderESSGroup { get; private set; }
		public ILogicGameObject BorderGENGroup { get; private set; }
		public ILogicGameObject BorderINCGroup { get; private set; }
		#endregion

		#region Variables

		/// <summary>
		/// Its Content drives OnAchievementViewModelAdded/Removed, and OpenOverViewTab and
		/// OpenFactionTab swap its ObservedCollection.
		/// </summary>
		private IPagingViewModel<IAchievementViewModel> mPagingViewModel;
		private IAchievementListViewModel mAchievementListViewModel;
		/// <summary>
		/// Grid that holds one content panel per achievement on the current page; it is hidden
		/// while the overview is shown.
		/// </summary>
		private ILogicGrid mLayoutGrid;

		/// <summary>
		/// Collects every binding made in SetData so they can all be initialized together and
		/// disposed together.
		/// </summary>
		private readonly BindingRepository mBindings = new BindingRepository ();
		/// <summary>
		/// Filtered view of the full achievement list for each faction ID; built in
		/// SetupFactionDictionaries and disposed in Dispose.
		/// </summary>
		private Dictionary<ulong, IObservableCollection<IAchievementViewModel>> mFactionAchievementListViewModels;
		/// <summary>
		/// One presentation data per faction that appears on at least one achievement; the first
		/// achievement found for a faction supplies it.
		/// </summary>
		private Dictionary<ulong, ServerClientCommons.Interfaces.VisualGameworld.FactionPresentationData> mFactionPresentationDatas;
		/// <summary>
		/// Tab panel per faction, used by OpenFactionTab to switch the matching toggle on.
		/// </summary>
		private Dictionary<ulong, IFactionTabPanel> mFactionTabPanels;

		/// <summary>
		/// Filled in InitializeLogicClass; Dictionary.Add throws if a key is already present, so
		/// the seven faction IDs must be distinct.
		/// </summary>
		private readonly IDictionary<ulong, ILogicGameObject> mFactionBorders = new Dictionary<ulong, ILogicGameObject>(new AotCompatibleComparer<ulong>() );

		/// <summary>
		/// Created only in SetData, so it stays null if SetData never runs; Dispose checks for
		/// that.
		/// </summary>
		private AnimationRepository mAnimations;
		private IUIContext mUiContext;

		#endregion



		#region iniialization

		/// <summary>
		/// Passes the prefab path and optional asset bundle to the base, then creates all logic
		/// elements so the properties are set before any other call.
		/// </summary>
		public FactionTrophiesFramePanelLogic(AssetBundle source = null)
			: base("UserInterface/MetaUI/Panels/FactionTrophiesFramePanel", source)
		{
			CreateLogicInstances ();
		}

		/// <summary>
		/// Each element gets the root panel as parent and a prefab path, and is added both to
		/// LogicElementList and to the panel's Children. The labels sit under their slider in the
		/// path but are still registered directly under the root panel.
		/// </summary>
		private void CreateLogicInstances()
		{
			LogicElementList = new List<ILogicElement>();
			FactionTrophiesFramePanel = new LogicPanel(null, "/FactionTrophiesFramePanel/FactionTrophiesFramePanel");
			Panel = FactionTrophiesFramePanel;

			IntroTween = new LogicTweener( FactionTrophiesFramePanel, "/FactionTrophiesFramePanel/IntroTween" );
			LogicElementList.Add( IntroTween );
			FactionTrophiesFramePanel.Children.Add( IntroTween );

			OutroTween = new LogicTweener( FactionTrophiesFramePanel, "/FactionTrophiesFramePanel/OutroTween" );
			LogicElementList.Add( OutroTween );
			FactionTrophiesFramePanel.Children.Add( OutroTween );

			TabsTable = new LogicTable( FactionTrophiesFramePanel, "/FactionTrophiesFramePanel/TabsTable" );
			LogicElementList.Add( TabsTable );
			FactionTrophiesFramePanel.Children.Add( TabsTable );

			PagingText = new LogicLabel( FactionTrophiesFramePanel, "/FactionTrophiesFramePanel/PagingText" );
			LogicElementList.Add( PagingText );
			FactionTrophiesFramePanel.Children.Add( PagingText );        

			OverviewGroup = new LogicGameObject( FactionTrophiesFramePanel, "/FactionTrophiesFramePanel/OverviewGroup");
			LogicElementList.Add( OverviewGroup );
			FactionTrophiesFramePanel.Children.Add( OverviewGroup );

			SliderGen = new LogicSlider( FactionTrophiesFramePanel, "/FactionTrophiesFramePanel/OverviewGroup/ProgressBarGroup/SliderGen" );
			LogicElementList.Add( SliderGen );
			FactionTrophiesFramePanel.Children.Add( SliderGen );

			LabelGen = new LogicLabel( FactionTrophiesFramePanel, "/FactionTrophiesFramePanel/OverviewGroup/ProgressBarGroup/SliderGen/Foreground/LabelGen");
			LogicElementList.Add( LabelGen );
			FactionTrophiesFramePanel.Children.Add( LabelGen );

			SliderAej = new LogicSlider( FactionTrophiesFramePanel, "/FactionTrophiesFramePanel/OverviewGroup/ProgressBarGroup/SliderAej" );
			LogicElementList.Add( SliderAej );
			FactionTrophiesFramePanel.Children.Add( SliderAej );

			LabelAej = new LogicLabel( FactionTrophiesFramePanel, "/FactionTrophiesFramePanel/OverviewGroup/ProgressBarGroup/SliderAej/Foreground/LabelAej" );
			LogicElementList.Add( LabelAej );
			FactionTrophiesFramePanel.Children.Add( LabelAej );

			SliderAp = new LogicSlider( FactionTrophiesFramePanel, "/FactionTrophiesFramePanel/OverviewGroup/ProgressBarGroup/SliderAp" );
			LogicElementList.Add( SliderAp );
			FactionTrophiesFramePanel.Children.Add( SliderAp );

			LabelAp = new LogicLabel( FactionTrophiesFramePanel, "/FactionTrophiesFramePanel/OverviewGroup/ProgressBarGroup/SliderAp/Foreground/LabelAp");
			LogicElementList.Add( LabelAp );
			FactionTrophiesFramePanel.Children.Add( LabelAp );

			SliderCla = new LogicSlider( FactionTrophiesFramePanel, "/FactionTrophiesFramePanel/OverviewGroup/ProgressBarGroup/SliderCla" );
			LogicElementList.Add( SliderCla );
			FactionTrophiesFramePanel.Children.Add( SliderCla );

			LabelCla = new LogicLabel( FactionTrophiesFramePanel, "/FactionTrophiesFramePanel/OverviewGroup/ProgressBarGroup/SliderCla/Foreground/LabelCla" );
			LogicElementList.Add( LabelCla );
			FactionTrophiesFramePanel.Children.Add( LabelCla );

			SliderCog = new LogicSlider( FactionTrophiesFramePanel, "/FactionTrophiesFramePanel/OverviewGroup/ProgressBarGroup/SliderCog");
			LogicElementList.Add( SliderCog );
			FactionTrophiesFramePanel.Children.Add( SliderCog );

			LabelCog = new LogicLabel( FactionTrophiesFramePanel, "/FactionTrophiesFramePanel/OverviewGroup/ProgressBarGroup/SliderCog/Foreground/LabelCog" );
			LogicElementList.Add( LabelCog );
			FactionTrophiesFramePanel.Children.Add( LabelCog );

			SliderEss = new LogicSlider( FactionTrophiesFramePanel, "/FactionTrophiesFramePanel/OverviewGroup/ProgressBarGroup/SliderEss" );
			LogicElementList.Add( SliderEss );
			FactionTrophiesFramePanel.Children.Add( SliderEss );

			LabelEss = new LogicLabel( FactionTrophiesFramePanel, "/FactionTrophiesFramePanel/OverviewGroup/ProgressBarGroup/SliderEss/Foreground/LabelEss");
			LogicElementList.Add( LabelEss );
			FactionTrophiesFramePanel.Children.Add( LabelEss );

			SliderInc = new LogicSlider( FactionTrophiesFramePanel, "/FactionTrophiesFramePanel/OverviewGroup/ProgressBarGroup/SliderInc" );
			LogicElementList.Add( SliderInc );
			FactionTrophiesFramePanel.Children.Add( SliderInc );

			LabelInc = new LogicLabel( FactionTrophiesFramePanel, "/FactionTrophiesFramePanel/OverviewGroup/ProgressBarGroup/SliderInc/Foreground/LabelInc" );
			LogicElementList.Add( LabelInc );
			FactionTrophiesFramePanel.Children.Add( LabelInc );

			FactionBorderGroup = new LogicGameObject( FactionTrophiesFramePanel, "/FactionTrophiesFramePanel/FactionBorderGroup");
			LogicElementList.Add( FactionBorderGroup );
			FactionTrophiesFramePanel.Children.Add( FactionBorderGroup );

			BorderAEJGroup = new LogicGameObject( FactionTrophiesFramePanel, "/FactionTrophiesFramePanel/FactionBorderGroup/BorderAEJGroup");
			LogicElementList.Add( BorderAEJGroup );
			FactionTrophiesFramePanel.Children.Add( BorderAEJGroup );

			BorderAPGroup = new LogicGameObject( FactionTrophiesFramePanel, "/FactionTrophiesFramePanel/FactionBorderGroup/BorderAPGroup");
			LogicElementList.Add( BorderAPGroup );
			FactionTrophiesFramePanel.Children.Add( BorderAPGroup );

			BorderCLAGroup =  new LogicGameObject( FactionTrophiesFramePanel, "/FactionTrophiesFramePanel/FactionBorderGroup/BorderCLAGroup");
			LogicElementList.Add( BorderCLAGroup );
			FactionTrophiesFramePanel.Children.Add( BorderCLAGroup );

			BorderCOGGroup = new LogicGameObject( FactionTrophiesFramePanel, "/FactionTrophiesFramePanel/FactionBorderGroup/BorderCOGGroup" );
			LogicElementList.Add( BorderCOGGroup );
			FactionTrophiesFramePanel.Children.Add( BorderCOGGroup );

			BorderESSGroup = new LogicGameObject( FactionTrophiesFramePanel, "/FactionTrophiesFramePanel/FactionBorderGroup/BorderESSGroup");
			LogicElementList.Add( BorderESSGroup );
			FactionTrophiesFramePanel.Children.Add( BorderESSGroup );

			BorderGENGroup = new LogicGameObject( FactionTrophiesFramePanel, "/FactionTrophiesFramePanel/FactionBorderGroup/BorderGENGroup");
			LogicElementList.Add( BorderGENGroup );
			FactionTrophiesFramePanel.Children.Add( BorderGENGroup );

			BorderINCGroup = new LogicGameObject( FactionTrophiesFramePanel, "/FactionTrophiesFramePanel/FactionBorderGroup/BorderINCGroup");
			LogicElementList.Add( BorderINCGroup );
			FactionTrophiesFramePanel.Children.Add( BorderINCGroup );
		}



		/// <summary>
		/// The border group starts hidden; a faction tab's action shows it again through
		/// SetFactionBorder.
		/// </summary>
		protected override void InitializeLogicClass()
		{
			FactionBorderGroup.Visible = false;
			mFactionBorders.Add( Factions.FactionAErena , BorderGENGroup );
			mFactionBorders.Add( Factions.FactionAetherJunkies , BorderAEJGroup );
			mFactionBorders.Add( Factions.FactionAirPirates , BorderAPGroup );
			mFactionBorders.Add( Factions.FactionClankers , BorderCLAGroup );
			mFactionBorders.Add( Factions.FactionCOG , BorderCOGGroup );
			mFactionBorders.Add( Factions.FactionESS , BorderESSGroup );
			mFactionBorders.Add( Factions.FactionInquisition , BorderINCGroup );   
		}   

		/// <summary>
		/// Stores the inputs, then wires everything. SetupFactionDictionaries must run before
		/// SetupOverview and SetupTabs, because both index the dictionaries it fills. A faction
		/// with no achievements makes SetupFactionTab throw.
		/// </summary>
		public void SetData(IAchievementListViewModel achievementListViewModel, IPagingViewModel<IAchievementViewModel> pagingViewModel, ILogicGrid layoutGrid, IUIContext uiContext)
		{
			mUiContext = uiContext;
			mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

			mLayoutGrid = layoutGrid;
			mPagingViewModel = pagingViewModel;
			// Two rows per page: a page size of 8 gives 4 per line. Integer division means a page
			// size of 7 gives 3.
			mLayoutGrid.MaxPerLine = mPagingViewModel.PageSize / 2;
			mAchievementListViewModel = achievementListViewModel;

			SetupFactionDictionaries();
			SetupOverview( mBindings );
			SetupTabs();

			// CurrentPage is zero-based, so current 0 with total 3 shows "1/3".
			mBindings.MultiBind( mPagingViewModel.CurrentPage, mPagingViewModel.TotalPages, PagingText.Text(),
				(curr, total) => string.Format("{0}/{1}", curr + 1, total) );

			mBindings.BindOnce( true, PagingText.Enabled() );

			// For each achievement in the current page content, a content panel is created in the
			// grid, and it is removed and disposed when the achievement leaves the page.
			mBindings.Template ( mPagingViewModel.Content, OnAchievementViewModelAdded, OnAchievementViewModelRemoved, new int[0] );

			//Play tween on show
			mAnimations.BindBasicShowHideAnimation("Sound/UI/Show_Dialogue_0001", "Sound/UI/Hide_Dialogue_0000", IntroTween, OutroTween, this);
            // Bindings and animations are initialized only after every binding above has been
            // registered.
            mBindings.Initialize();
			mAnimations.Initialize();

			// Starts on the overview with empty page content, so no content panels exist at first.
			OpenOverViewTab();
		}

		/// <summary>
		/// Shows the border group, then makes only the border whose key equals factionID visible.
		/// An unknown ID leaves the group visible with no border shown.
		/// </summary>
		private void SetFactionBorder( ulong factionID )
		{
			ShowFactionBorder( true );
			foreach ( var factionBorder in mFactionBorders )
			{
				factionBorder.Value.Visible = (factionBorder.Key == factionID);
			}
		}

		private void ShowFactionBorder( bool isVisible )
		{
			FactionBorderGroup.Visible = isVisible;
		}

		private void SetupOverview( BindingRepository bindings )
		{
			BindOverviewSlider( bindings, Factions.FactionAErena, SliderGen, LabelGen );
			BindOverviewSlider( bindings, Factions.FactionAetherJunkies, SliderAej, LabelAej );
			BindOverviewSlider( bindings, Factions.FactionAirPirates, SliderAp, LabelAp );
			BindOverviewSlider( bindings, Factions.FactionClankers, SliderCla, LabelCla );
			BindOverviewSlider( bindings, Factions.FactionCOG, SliderCog, LabelCog );
			BindOverviewSlider( bindings, Factions.FactionESS, SliderEss, LabelEss );
			BindOverviewSlider( bindings, Factions.FactionInquisition, SliderInc, LabelInc );

		}

		/// <summary>
		/// Counts the completed achievements (IsComplete.Value) and the total in the faction's
		/// filtered collection; both counts are taken by LINQ when this runs. The slider gets the
		/// ratio and the label gets the localized text, e.g. 3 of 12 gives 0.25 and the text
		/// "OverviewSlider_ProgressText" with 3 and 12. A faction missing from the dictionary
		/// throws KeyNotFoundException.
		/// </summary>
		private void BindOverviewSlider( BindingRepository bindings, ulong factionID, ILogicSlider logicSlider, ILogicLabel labelGen)
		{
			bindings.BindOnce( mFactionAchievementListViewModels[factionID].Count(a => a.IsComplete.Value), mFactionAchievementListViewModels[factionID].Count,
				v => logicSlider.Value = v, 
				GetRelativeProgress );

			bindings.BindOnce( mFactionAchievementListViewModels[factionID].Count(a => a.IsComplete.Value),  mFactionAchievementListViewModels[factionID].Count,
				v => labelGen.Text = v,
				CreateSliderLabelText );


			// The slider colour comes from the faction's presentation data, converted to a Unity
			// colour.
			logicSlider.ForegroundColor = mFactionPresentationDatas[factionID].FactionColor.ToUnity();
		}

		private string CreateSliderLabelText( int current, int total )
		{
			return Dalvevio.Unity.LocalizationManagment.LocalizationManager.Instance.TranslateText( "OverviewSlider_ProgressText", current, total );
		}

		/// <summary>
		/// Returns a 0–1 ratio, e.g. 3 of 12 gives 0.25; a faction with zero achievements yields 0
		/// rather than dividing by zero.
		/// </summary>
		private float GetRelativeProgress( int current, int total )
		{
			if (total == 0)
				return 0f;

			return current / (float)total;
		}

		/// <summary>
		/// Works in two passes. The first collects each distinct faction referenced by an
		/// achievement and skips achievements with no faction. The second builds one filtered
		/// collection per collected faction over the full achievement list.
		/// </summary>
		private void SetupFactionDictionaries()
		{
			mFactionAchievementListViewModels = new Dictionary<ulong, IObservableCollection<IAchievementViewModel>>(new AotCompatibleComparer<ulong>());
			mFactionPresentationDatas = new Dictionary<ulong, ServerClientCommons.Interfaces.VisualGameworld.FactionPresentationData>(new AotCompatibleComparer<ulong>());
			mFactionTabPanels = new Dictionary<ulong, IFactionTabPanel>(new AotCompatibleComparer<ulong>());

			foreach (var achievementViewModel in mAchievementListViewModel.AchievementViewModels )
			{
				var faction = achievementViewModel.AchievementData.Faction;

				if (faction == null)
					continue;

				var id = faction.Id;

				if (!mFactionPresentationDatas.ContainsKey( id ))
					mFactionPresentationDatas.Add(id, faction);
			}


            // A single always-true observable shared by every filter, so each item's viability
            // depends only on the faction predicate below.
            var staticObservable = new ObservableBool(true);

			foreach ( var factionPresentation in mFactionPresentationDatas )
			{
			    var factionID = factionPresentation.Key;

				if (!mFactionAchievementListViewModels.ContainsKey( factionID ))
				{
					// factionID is declared inside the loop body, so each predicate captures its
					// own faction ID. It matches achievements whose faction is set and has that
					// ID.
					var viabilityFactory = new ViabilityEvaluationFactory<IAchievementViewModel>(
                        (vm) => staticObservable,
                        (vm, tmp) => vm.AchievementData.Faction != null && vm.AchievementData.Faction.Id == factionID);

					var achievementsCollection = new FilteredObservableCollection<IAchievementViewModel>
					(
						mAchievementListViewModel.AchievementViewModels,
						viabilityFactory
					);

					mFactionAchievementListViewModels.Add( factionID, achievementsCollection );
				}

			}

		}

		/// <summary>
		/// Called by the paging template for each achievement entering the page. The panel is added
		/// to the grid before SetData and then the grid is repositioned. The returned panel is
		/// later handed to OnAchievementViewModelRemoved.
		/// </summary>
		private IUserInterfaceBase OnAchievementViewModelAdded(IAchievementViewModel achievementViewModel, int a)
		{
			var panel = new UserInterface.FactionTrophyContentPanel.FactionTrophyContentPanelLogic(null);
			mLayoutGrid.Add( panel );
			panel.SetData(achievementViewModel, mUiContext);
			mLayoutGrid.Reposition();
			return panel;
		}

		/// <summary>
		/// Undoes OnAchievementViewModelAdded: takes the panel out of the grid, re-lays out the
		/// remaining panels, then disposes it.
		/// </summary>
		private void OnAchievementViewModelRemoved(IUserInterfaceBase panel)
		{
			mLayoutGrid.Remove(panel);
			mLayoutGrid.Reposition();
			panel.Dispose();
		}

		/// <summary>
		/// The overview tab is added first and the faction tabs follow in this fixed order. Each
		/// texture path is the folder prefix plus the button name. The table is repositioned once,
		/// after all tabs are added.
		/// </summary>
		private void SetupTabs()
		{
			SetupOverViewTab();

			var faction = "GUI/Textures/Factions/";

			SetupFactionTab( faction + "gen_button", Factions.FactionAErena);
			SetupFactionTab( faction +"aej_button", Factions.FactionAetherJunkies );
			SetupFactionTab( faction +"ap_button", Factions.FactionAirPirates);
			SetupFactionTab( faction +"cla_button", Factions.FactionClankers );
			SetupFactionTab( faction +"cog_button", Factions.FactionCOG );
			SetupFactionTab( faction +"ess_button", Factions.FactionESS );
			SetupFactionTab( faction +"inc_button", Factions.FactionInquisition );

			TabsTable.Reposition();
		}


		/// <summary>
		/// The overview tab uses the "icon_info" sprite and starts active; its tab action hides the
		/// faction border group.
		/// </summary>
		private void SetupOverViewTab()
		{
			//Setup Faction Tab
			var factionTabPanelLogic = new FactionTabPanel.FactionTabPanelLogic(null);
			TabsTable.Add( factionTabPanelLogic );
			factionTabPanelLogic.SetSpriteData( "icon_info", OpenOverViewTab, isActive: true, tabAction: () => ShowFactionBorder ( false ) );

			mBindings.BindOnce( false, PagingText.Enabled() );
		}

		/// <summary>
		/// Shows the overview and hides the grid. Assigning an empty collection empties the page
		/// content, so the template removes every content panel.
		/// </summary>
		private void OpenOverViewTab()
		{
			OverviewGroup.Visible = true;
			mLayoutGrid.Visible = false;
			mPagingViewModel.ObservedCollection = new ObservableCollection<IAchievementViewModel>(
				new List<IAchievementViewModel>() );
		}

		/// <summary>
		/// Switches the faction's toggle on if it is off, then shows the grid instead of the
		/// overview and pages through that faction's filtered achievements. Every faction with a
		/// tab also has a collection, because both depend on mFactionPresentationDatas.
		/// </summary>
		public void OpenFactionTab( ulong factionID )
		{
			if ( !mFactionTabPanels[factionID].Toggle.Value )
				mFactionTabPanels[factionID].Toggle.Value = true;

			mLayoutGrid.Visible = true;
			OverviewGroup.Visible = false;

			if ( !mFactionAchievementListViewModels.ContainsKey( factionID ) )
				throw new InvalidOperationException( string.Format( "FactionTrophiesFramePanelLogic.OpenFactionTab(): No Achievements for FactionID {0}.", factionID ) );

			mPagingViewModel.ObservedCollection = new ObservableCollection<IAchievementViewModel>(
				mFactionAchievementListViewModels[factionID] );
		}


		/// <summary>
		/// Throws InvalidOperationException when the faction has no presentation data, i.e. when no
		/// achievement belongs to it. Clicking the tab opens the faction's list and its tab action
		/// shows its border. The tab is stored for OpenFactionTab, and adding the same faction
		/// twice throws.
		/// </summary>
		private void SetupFactionTab( string texturePath, ulong factionID)
		{
			if ( !mFactionPresentationDatas.ContainsKey( factionID ) )
				throw new InvalidOperationException( string.Format( "FactionTrophiesFramePanelLogic.SetupFactionTab(): No PresentationData for FactionID {0}", factionID ) );

			var factionPresentationData = mFactionPresentationDatas[factionID];
			//Setup Faction Tab
			var factionTabPanelLogic = new FactionTabPanel.FactionTabPanelLogic(null);
			TabsTable.Add( factionTabPanelLogic );
			factionTabPanelLogic.SetTextureData( texturePath, onClickAction: () => OpenFactionTab( factionID ), isActive: false, tabAction: () => SetFactionBorder( factionID ) );

			mFactionTabPanels.Add( factionID, factionTabPanelLogic );
			mBindings.BindOnce( true, PagingText.Enabled() );
		}


		/// <summary>
		/// Animations are disposed only if SetData created them. The per-faction filtered
		/// collections are disposed, then the dictionary is cleared, and base.Dispose runs last.
		/// </summary>
		public override void Dispose()
		{
			if ( mAnimations != null )
			mAnimations.Dispose();

			mBindings.Dispose();

			if ( mFactionAchievementListViewModels != null )
			foreach ( var achievementsCollection in mFactionAchievementListViewModels.Values )
			{
				achievementsCollection.Dispose();
			}

			if ( mFactionAchievementListViewModels != null )
			mFactionAchievementListViewModels.Clear ();

			base.Dispose ();
		}

		#endregion
	}
}
