/*
 * Builds the loading screen shown before combat from a loading image panel and a meta UI border
 * panel. Each panel is attached to a centred anchor with zero offsets, and its z position is reset
 * to 0. The three-argument constructor adds a UI context and static data. SetPlayers later uses
 * them to give the loading image panel both players, a league tier calculator, and hooks for
 * creating, adding and removing panels. OnMissionReady raises OnPlayerReady to whoever has
 * subscribed.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using System;
using RENSAREN.Client.Interfaces.UserInterface.LoadingCombatScene;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.UserInterface.MetaUiBorderPanel;
using RENSAREN.Client.Interfaces.UserInterface.LoadingImagePanel;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.Mission.Player;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.UserInterface.LeagueProgressionPanel;
using RENSAREN.Client.UserInterface.LoadingImagePanel;
using RENSAREN.Client.UserInterface.LeagueProgressionPanel;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Metagameplay;
using RENSAREN.Client.UserInterface.MetaUiBorderPanel;

namespace RENSAREN.Client.UserInterface.LoadingCombatScene
{
	/// <summary>
	/// Scene's logic.
	/// </summary>
	public class LoadingCombatSceneLogic : ABaseUserInterfaceScene, ILoadingCombatScene
	{
		/// <summary>
		/// Handed to the loading image panel in SetPlayers; only the three-argument constructor
		/// sets it.
		/// </summary>
		readonly IUIContext mUiContext;
		
		/// <summary>
		/// Supplies the current league's tiers for the LeagueTierCalculator built in SetPlayers;
		/// only the three-argument constructor sets it.
		/// </summary>
		readonly IStaticData mStaticData;
		
		/// <summary>
		/// Backing delegate for OnPlayerReady; null while no handler is subscribed.
		/// </summary>
		EventHandler mOnPlayerReadyDelegate;
		
		#region Accessible Dynamic Content
		
		/// <summary>
		/// Returns the anchor "Anchor_Content0".
		/// </summary>
		public IAnchorWrapper Anchor_Content0 { get; private set; }
		
		/// <summary>
		/// Returns the anchor "Anchor_MetaUiBorder1".
		/// </summary>
		public IAnchorWrapper Anchor_MetaUiBorder1 { get; private set; }
		
		/// <summary>
		/// Returns the element "LoadingImagePanel".
		/// </summary>
		public ILoadingImagePanel LoadingImagePanel { get; private set; }
		
		/// <summary>
		/// Returns the element "MetaUiBorderPanel".
		/// </summary>
		public IMetaUiBorderPanel MetaUiBorderPanel { get; private set; }
		
		#endregion Accessible Dynamic Content

		#region Abstract Implementation for ABaseUserInterfaceScene
		
		/// <summary>
		/// Runs through all panels.
		/// </summary>
		public override IEnumerable<IUserInterfaceBase> Panels
		{
			get
			{
				// The iterator is lazy, so each enumeration yields the current panels, with the
				// loading image panel before the border panel.
				yield return LoadingImagePanel;
				yield return MetaUiBorderPanel;
			}
		}
		
		/// <summary>
		/// Runs through all anchors.
		/// </summary>
		public override IEnumerable<IAnchorWrapper> Anchors
		{
			get
			{
				// Anchors are yielded in the same order as the panels they carry in Panels.
				yield return Anchor_Content0;
				yield return Anchor_MetaUiBorder1;
			}
		}
		
		#endregion Abstract Implementation for ABaseUserInterfaceScene
		
		/// <summary>
		/// Scene's constructor.
		/// </summary>
		public LoadingCombatSceneLogic(ILogicRoot logicRoot)
		: this(logicRoot
			, new LoadingImagePanelLogic(null)
			, new MetaUiBorderPanelLogic(null))
		{ /* DO NOT MODIFY BELOW, JUST IMPLEMENT THE CALLED METHODS */ }
		
		/// <summary>
		/// Scene's constructor.
		/// </summary>
		public LoadingCombatSceneLogic(ILogicRoot logicRoot,
			ILoadingImagePanel loadingimagepanel,
			IMetaUiBorderPanel metauiborderpanel)
		: base(logicRoot)
		{
			// Anchor: Content._Anchor_Content0
			Anchor_Content0 = logicRoot.CreateAnchor("Anchor_Content0"
				, UIAnchor.Side.Center
				, new Vector2(0, 0)
				, new Vector2(0, 0)
			);
			
			LoadingImagePanel = loadingimagepanel;
			logicRoot.AttachPanelToAnchor(LoadingImagePanel, Anchor_Content0);
			// Only z is set to 0; x and y keep whatever the panel reports after being attached.
			LoadingImagePanel.Position = new Vector3(LoadingImagePanel.Position.x, LoadingImagePanel.Position.y, 0f);
			
			// Anchor: MetaUiBorder._Anchor_MetaUiBorder1
			Anchor_MetaUiBorder1 = logicRoot.CreateAnchor("Anchor_MetaUiBorder1"
				, UIAnchor.Side.Center
				, new Vector2(0, 0)
				, new Vector2(0, 0)
			);
			
			MetaUiBorderPanel = metauiborderpanel;
			logicRoot.AttachPanelToAnchor(MetaUiBorderPanel, Anchor_MetaUiBorder1);
			MetaUiBorderPanel.Position = new Vector3(MetaUiBorderPanel.Position.x, MetaUiBorderPanel.Position.y, 0f);
			
			// Runs as the last step of construction, so in the three-argument constructor it runs
			// before mUiContext and mStaticData are assigned.
			InitializeLogic();
		}

        /// <summary>
        /// Chains to the single-argument constructor, so the default panels and anchors exist
        /// before the context and static data are stored.
        /// </summary>
        public LoadingCombatSceneLogic(ILogicRoot logicRoot,
			IUIContext uiContext, IStaticData staticData) : this(logicRoot)
        {
			mUiContext = uiContext;
			mStaticData = staticData;
		}
		
		/// <summary>
		/// Initialize all dynamic objects.
		/// </summary>
		void InitializeLogic()
		{
		}
		
		public void OnMissionReady()
		{
			// The check is needed because invoking the delegate while no handler is subscribed
			// would throw on null.
			if(mOnPlayerReadyDelegate != null)
				mOnPlayerReadyDelegate(this, EventArgs.Empty);
		}
		
		/// <summary>
		/// The custom accessors combine handlers into mOnPlayerReadyDelegate directly, which is
		/// what OnMissionReady invokes.
		/// </summary>
		public event EventHandler OnPlayerReady
		{
			// Synchronized locks on the instance, so concurrent subscribe and unsubscribe calls
			// cannot lose a handler through an interleaved read-modify-write of the delegate.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				mOnPlayerReadyDelegate += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				mOnPlayerReadyDelegate -= value;
			}
		}
		
		public void SetPlayers(IClientPlayerInfo me, IClientPlayerInfo opponent, IClientMasterImageViewModel clientMasterImageViewModel, Action onLoadingDoorsClosed, ISeasonScoreService scoreService)
		{
			// Method groups let the panel create league progression panels on an anchor, and add
			// or remove and dispose panels, through this scene. A new tier calculator is built on
			// each call from the current league's tiers.
			LoadingImagePanel.SetData(me, clientMasterImageViewModel, opponent, onLoadingDoorsClosed, mUiContext, CreateLeagueProgressionPanel, scoreService,AddPanel,RemoveAndDisposePanel, new LeagueTierCalculator(mStaticData.StaticMetagameplayData.CurrentLeague.Tiers));
		}
		
		ILeagueProgressionPanel CreateLeagueProgressionPanel(IAnchorWrapper anchor)
		{
			// Created with null like the default panels in the single-argument constructors, then
			// registered with the scene through AddPanel at the caller's anchor before being
			// returned.
			LeagueProgressionPanelLogic panel = new LeagueProgressionPanelLogic(null);
			AddPanel(panel, anchor);
			return panel;
		}
	}
}
