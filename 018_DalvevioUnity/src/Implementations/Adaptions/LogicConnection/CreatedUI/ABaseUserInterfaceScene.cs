/*
 * A scene combines fixed panels supplied by a subclass with temporary panels added at runtime
 * through the logic root. Hide counts the visible panels and raises Hidden once that many OnHidden
 * notifications have arrived. Dispose destroys every panel and anchor through the logic root.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Core.Compability.Logging;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI
{
	public abstract class ABaseUserInterfaceScene : IUserInterfaceScene
	{
		protected readonly ILogicRoot mLogicRoot;
		readonly List<IUserInterfaceBase> mTemporaryPanels = new List<IUserInterfaceBase>();

		Action mHiddenDelegate;
		/// <summary>
		/// Number of OnHidden notifications still expected. While it is zero or below, OnHidden
		/// ignores notifications.
		/// </summary>
		int mPanelsToHide;
		bool mHiddenDelegatesRegistered;

		public abstract IEnumerable<IAnchorWrapper> Anchors { get; }
		public abstract IEnumerable<IUserInterfaceBase> Panels { get; }

		public event Action Hidden
		{
			add { mHiddenDelegate += value; }
			remove { mHiddenDelegate -= value; }
		}

		protected ABaseUserInterfaceScene(ILogicRoot logicRoot)
		{
			mLogicRoot = logicRoot;
		}

		public void AddPanel(IUserInterfaceBase panel, IAnchorWrapper anchor)
		{
			mLogicRoot.AttachPanelToAnchor(panel, anchor);
			mTemporaryPanels.Add(panel);
			// Temporary panels subscribe when they are added. Fixed panels subscribe on the first
			// Hide.
			panel.OnHidden += OnHidden;
		}

		protected virtual void OnHidden()
		{
			if (mPanelsToHide <= 0)
			{
				return;
			}

			mPanelsToHide--;

			// Example: with two visible panels the count starts at 2. The first notification
			// brings it to 1, and the second brings it to 0 and raises Hidden. If no panel is
			// visible, Hide never raises Hidden.
			if (mPanelsToHide <= 0 && mHiddenDelegate != null)
			{
				mHiddenDelegate();
			}
		}

		public void RemoveAndDisposePanel(IUserInterfaceBase panel)
		{
			// Unsubscribing first stops a destroyed panel from still changing the count.
			panel.OnHidden -= OnHidden;
			mTemporaryPanels.Remove(panel);
			mLogicRoot.Destroy(panel);
		}

		public virtual void Show()
		{
			foreach (IUserInterfaceBase panel in Panels)
			{
				panel.Show();
			}
			foreach (IUserInterfaceBase panel in mTemporaryPanels)
			{
				panel.Show();
			}
		}

		public virtual void Hide()
		{
			// Visibility is counted before any panel is told to hide.
			mPanelsToHide =
				Panels.Count(p => p.Visible) +
				mTemporaryPanels.Count(p => p.Visible);
			EnsureHiddenDelegateRegistration();

			foreach (IUserInterfaceBase panel in Panels)
			{
				panel.Hide();
			}
			foreach (IUserInterfaceBase panel in mTemporaryPanels)
			{
				panel.Hide();
			}
		}

		/// <summary>
		/// The flag stops a second subscription, which would count one panel twice. Only panels
		/// that Panels returns at the first Hide get subscribed.
		/// </summary>
		void EnsureHiddenDelegateRegistration()
		{
			if (mHiddenDelegatesRegistered)
			{
				return;
			}

			foreach (IUserInterfaceBase panel in Panels)
			{
				panel.OnHidden += OnHidden;
			}
			mHiddenDelegatesRegistered = true;
		}

		public virtual void Dispose()
		{
			foreach (IUserInterfaceBase panel in Panels)
			{
				mLogicRoot.Destroy(panel);
			}
			foreach (IUserInterfaceBase panel in mTemporaryPanels)
			{
				mLogicRoot.Destroy(panel);
			}
			foreach (IAnchorWrapper anchor in Anchors)
			{
				mLogicRoot.DestroyAnchor(anchor);
			}
		}
	}
}
