/*
 * Drives a disconnect panel made of a title, a body text and a countdown timer label. SetData
 * stores the view model, binds TimeLeft to the timer through FormatTimeLeft, binds the title and
 * text through BindOnce, and then initializes all three bindings. Dispose disposes the stored view
 * model along with the bindings, so the panel owns any view model passed to SetData.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ContentProvider;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.PlayerDisconnectPanel;
using RENSAREN.Client.Interfaces.ViewModels;
using System.Collections.Generic;
using UnityEngine;
using RENSAREN.Client.UserInterface.Utilities;

namespace RENSAREN.Client.UserInterface.PlayerDisconnectPanel
{
	public class PlayerDisconnectPanelLogic : AParsedUserInterfaceBase, IPlayerDisconnectPanel
	{

		#region Constructors

		public PlayerDisconnectPanelLogic(AssetBundle source)
			: base("UserInterface/MetaUI/Panels/PlayerDisconnectPanel", source)
		{
			CreateLogicInstances();
		}

		#endregion

		#region LogicElementAccess

		private void CreateLogicInstances()
		{
			// Each label is added both to LogicElementList and to the panel's Children, so that
			// the base class and the panel both know about it.
			LogicElementList = new List<ILogicElement>();

			PlayerDisconnectPanel = new LogicPanel(null, @"/PlayerDisconnectPanel/PlayerDisconnectPanel");
			Panel = PlayerDisconnectPanel;
			Text = new LogicLabel(PlayerDisconnectPanel, @"/PlayerDisconnectPanel/ContentGroup/Text");
			LogicElementList.Add(Text);
			PlayerDisconnectPanel.Children.Add(Text);
			Timer = new LogicLabel(PlayerDisconnectPanel, @"/PlayerDisconnectPanel/ContentGroup/Timer");
			LogicElementList.Add(Timer);
			PlayerDisconnectPanel.Children.Add(Timer);
			Title = new LogicLabel(PlayerDisconnectPanel, @"/PlayerDisconnectPanel/ContentGroup/Title");
			LogicElementList.Add(Title);
			PlayerDisconnectPanel.Children.Add(Title);
		}

		public ILogicPanel PlayerDisconnectPanel { get; private set; }

		public ILogicLabel Text { get; private set; }

		public ILogicLabel Timer { get; private set; }

		public ILogicLabel Title { get; private set; }

		#endregion

		#region AParsedUserInterfaceBase

		protected override void InitializeLogicClass()
		{

		}

		#endregion

		/// <summary>
		/// Kept only so that Dispose can dispose it; it stays null until SetData is called.
		/// </summary>
		private IPlayerDisconnectViewModel mPlayerDisconnectViewModel;

		readonly BindingRepository mBindings = new BindingRepository();

		public void SetData(IPlayerDisconnectViewModel playerDisconnectViewModel)
		{
			mPlayerDisconnectViewModel = playerDisconnectViewModel;

			// TimeLeft goes through a callback instead of straight to the label, so that each
			// value is formatted as minutes and seconds.
			mBindings.Bind(playerDisconnectViewModel.TimeLeft, FormatTimeLeft);
			mBindings.BindOnce(playerDisconnectViewModel.Title, Title.Text());
			mBindings.BindOnce(playerDisconnectViewModel.Text, Text.Text());

			mBindings.Initialize();
		}

		/// <summary>
		/// The int cast applies before the division, so 125.4 gives 125 / 60 = 2 minutes and 125.4
		/// % 60 = 5.4 seconds, shown as "02:05.4".
		/// </summary>
		private void FormatTimeLeft(float timeLeft)
		{
			Timer.Text = string.Format("{0:00}:{1:00.0}", (int)timeLeft / 60, timeLeft % 60);
		}

		public override void Dispose()
		{
			// The null check covers Dispose being called before SetData.
			if (mPlayerDisconnectViewModel != null)
			{
				mPlayerDisconnectViewModel.Dispose();
			}
			mBindings.Dispose();
			base.Dispose();
		}
	}
}
