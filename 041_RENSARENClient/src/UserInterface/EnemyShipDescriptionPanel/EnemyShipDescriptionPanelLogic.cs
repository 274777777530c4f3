/*
 * Shows an enemy ship's translated name over a friend-or-foe tinted background in the combat UI.
 * The constructor builds a fixed element tree under one root panel. SetData then wires a button
 * toggle, a three-part visibility condition and per-ship bindings, and Dispose tears these down.
 * SetData must run before the panel reacts to anything, and the configuration it stores is read
 * later, whenever the bound ship changes.
 */
using System;
using System.Collections.Generic;

using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.LocalizationManagment;
using UnityEngine;

using RENSAREN.Client.Interfaces.UserInterface.EnemyShipDescriptionPanel;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.UserInterface.Utilities;

namespace RENSAREN.Client.UserInterface.EnemyShipDescriptionPanel
{
	public class EnemyShipDescriptionPanelLogic : AParsedUserInterfaceBase, IEnemyShipDescriptionPanel
	{
		#region Fields

		/// <summary>
		/// Assigned in SetData and read in OnEnemyShipChanged, so it has to be set before the
		/// bindings are initialized.
		/// </summary>
		private IUiConfiguration mUiConfig;

		private ILogicPanel mEnemyShipDescriptionPanel;

		private readonly BindingRepository mBindings = new BindingRepository();

		/// <summary>
		/// Holds the last value reported by the toggle button; it is one of the three inputs that
		/// decide the panel's visibility.
		/// </summary>
		private readonly ObservableBool mUserRequestedVisible = new ObservableBool();

		private ILogicSprite mEnemyShipNameBackgroundTiled;

		private ILogicSprite mEnemyShipNameFrame;

		private ILogicLabel mEnemyShipNameLabel;

		#endregion

		#region Initialization

		public EnemyShipDescriptionPanelLogic(AssetBundle source)
			: base("UserInterface/CombatUI/Panels/EnemyShipDescriptionPanel", source)
		{
			this.CreateLogicInstances();
		}

		/// <summary>
		/// Each child sprite or label goes both into LogicElementList and into the root panel's
		/// Children. The root has no parent and is exposed through Panel rather than through the
		/// list, so a new child needs both additions.
		/// </summary>
		private void CreateLogicInstances()
		{
			this.LogicElementList = new List<ILogicElement>();
			//create logic instances
			this.EnemyShipDescriptionPanel = new LogicPanel(null, "/EnemyShipDescriptionPanel/EnemyShipDescriptionPanel");
			this.Panel = this.EnemyShipDescriptionPanel;
			this.EnemyShipNameBackgroundTiled = new LogicSprite(this.EnemyShipDescriptionPanel, "/EnemyShipDescriptionPanel/EnemyShipNameBackgroundTiled");
			this.LogicElementList.Add(this.EnemyShipNameBackgroundTiled);
			this.EnemyShipDescriptionPanel.Children.Add(this.EnemyShipNameBackgroundTiled);
			this.EnemyShipNameFrame = new LogicSprite(this.EnemyShipDescriptionPanel, "/EnemyShipDescriptionPanel/EnemyShipNameFrame");
			this.LogicElementList.Add(this.EnemyShipNameFrame);
			this.EnemyShipDescriptionPanel.Children.Add(this.EnemyShipNameFrame);
			this.EnemyShipNameLabel = new LogicLabel(this.EnemyShipDescriptionPanel, "/EnemyShipDescriptionPanel/EnemyShipNameLabel");
			this.LogicElementList.Add(this.EnemyShipNameLabel);
			this.EnemyShipDescriptionPanel.Children.Add(this.EnemyShipNameLabel);
		}

		protected override void InitializeLogicClass()
		{
		}

		#endregion

		#region Properties

		public ILogicPanel EnemyShipDescriptionPanel
		{
			get { return mEnemyShipDescriptionPanel;}
			private set { mEnemyShipDescriptionPanel = value; }
		}

		public ILogicSprite EnemyShipNameBackgroundTiled
		{
			get { return mEnemyShipNameBackgroundTiled;}
			private set { mEnemyShipNameBackgroundTiled = value; }
		}

		public ILogicSprite EnemyShipNameFrame
		{
			get { return mEnemyShipNameFrame;}
			private set { mEnemyShipNameFrame = value; }
		}

		public ILogicLabel EnemyShipNameLabel
		{
			get { return mEnemyShipNameLabel;}
			private set { mEnemyShipNameLabel = value; }
		}

		#endregion

		#region Encapsulated

		public void SetData(IObservableValue<bool> isVisible, IObservableValue<IShipViewModel> viewModelProperty, ILogicElement button, IUiConfiguration uiConfig)
		{
			mUiConfig = uiConfig;

			// Each click on the given button reports a toggled bool, which is stored as the user's
			// request.
			mBindings.ToggleClick(button, v => mUserRequestedVisible.Value = v);
			// The panel is shown only when all three inputs hold. For example, if the user toggled
			// it on and isVisible is true but no ship is bound (null), the result is false and the
			// panel stays hidden.
			mBindings.MultiBind(viewModelProperty, mUserRequestedVisible, isVisible, Utilities.Panel.Visible(this),
				(ship, userRequested, visible) => userRequested && visible && ship != null);
			mBindings.BindHierarchicalNotNull(viewModelProperty, OnEnemyShipChanged);
			// Initialization comes last so that every binding registered above exists when values
			// first flow.
			mBindings.Initialize();
		}

		private void OnEnemyShipChanged(IShipViewModel viewModel, BindingRepository bindings)
		{
			// The ship name is passed through the localization manager before it reaches the label
			// text.
			bindings.BindOnce(viewModel.Name, EnemyShipNameLabel.Text(), v => LocalizationManager.Instance.TranslateText(v));
			// Tints the tiled background according to the ship's IsOwn flag, using the
			// configuration stored in SetData.
			Helper.BindFriendFoeColors(bindings, viewModel.IsOwn, EnemyShipNameBackgroundTiled, mUiConfig);
		}

		#endregion

		#region IDisposable implementation

		public override void Dispose()
		{
			// Bindings are disposed before the base disposal runs.
			this.mBindings.Dispose();
			base.Dispose();
		}

		#endregion
	}
}
