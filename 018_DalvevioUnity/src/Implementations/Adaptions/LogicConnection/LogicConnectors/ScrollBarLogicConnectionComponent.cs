/*
 * Adapts an NGUI UIScrollBar on the same GameObject, exposing its value, bar size and alpha, and
 * relays its drag-finished callback through the OnDragFinished event. MoveScrollbarDelayed stores
 * a target value and sets a flag. The next Update clears the flag and starts a coroutine that
 * applies the value after MOVE_SCROLLBAR_DELAY seconds. Background and Foreground wrap the two
 * child sprites that Enable and Disable toggle.
 */
using System;
using System.Collections;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using UnityEngine;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors
{
	[AddComponentMenu("NGUI/ToLogic/ScrollBar Connector")]
	public class ScrollBarLogicConnectionComponent : AnLogicConnectionComponent, IScrollBarLogicConnectionComponent
	{
		/// <summary>
		/// Needs to be longer than UIScrollbar tween duration.
		/// </summary>
		private const float MOVE_SCROLLBAR_DELAY = 0.1f;

		private Action<float> mOnScrollBarChangeDelegate;
		private Action mOnDragFinishedDelegate;

		private UIScrollBar UIScrollBar { get; set; }

		public override string TemplateName { get { return "ScrollBar"; } }

		public event Action<float> OnScrollBarChange
		{
			add { mOnScrollBarChangeDelegate += value; }
			remove { mOnScrollBarChangeDelegate -= value; }
		}

		public event Action OnDragFinished
		{
			add { mOnDragFinishedDelegate += value; }
			remove { mOnDragFinishedDelegate -= value; }
		}

		/// <summary>
		/// mDesiredValue is shared by all pending coroutines. Calling MoveScrollbarDelayed with 0.3
		/// and then with 0.7 before the first delay ends makes both coroutines apply 0.7.
		/// </summary>
		private float mDesiredValue;
		private bool mMovingScrollbar;

		/// <summary>
		/// Starting the coroutine here, not in MoveScrollbarDelayed, collapses several calls within
		/// one frame into a single coroutine.
		/// </summary>
		private void Update()
		{
			if (mMovingScrollbar)
			{
				mMovingScrollbar = false;
				StartCoroutine(this.MoveScrollbar());
			}
		}

		public void MoveScrollbarDelayed(float value)
		{
			mDesiredValue = value;
			mMovingScrollbar = true;
		}

		private IEnumerator MoveScrollbar()
		{		
			yield return new WaitForSeconds(MOVE_SCROLLBAR_DELAY);
			// The value is read when the wait ends, not when the move was requested.
			UIScrollBar.value = mDesiredValue;
		}

		protected override void Awake()
		{
			base.Awake();
			UIScrollBar = GameObject.GetComponent<UIScrollBar>();
			UIScrollBar.onDragFinished += HandleDragFinished;
			Background = new SpriteComponent(GameObject, "Background");
			Foreground = new SpriteComponent(GameObject, "Foreground");
		}

		/// <summary>
		/// Relays NGUI's drag-finished callback to OnDragFinished subscribers; with no subscribers
		/// it does nothing.
		/// </summary>
		void HandleDragFinished()
		{
			if (mOnDragFinishedDelegate != null)
			{
				mOnDragFinishedDelegate();
			}
		}

		public IColoredContentComponent<string> Background { get; private set; }
		public IColoredContentComponent<string> Foreground { get; private set; }
		
		public float Value
		{
			get { return UIScrollBar.value; }
			set { UIScrollBar.value = value; }
		}
		
		public float BarSize
		{
			get { return UIScrollBar.barSize; }
			set { UIScrollBar.barSize = value; }
		}
		
		public float Alpha
		{
			get { return UIScrollBar.alpha; }
			set { UIScrollBar.alpha = value; }
		}

		/// <summary>
		/// Exposes the raw UIScrollBar; changes made through it bypass this wrapper.
		/// </summary>
		public UIScrollBar NGUIElement
		{
			get { return UIScrollBar; }
		}

		private void HandleScrollbarChange(UIScrollBar sb)
		{
		}
		
		protected override void Disable()
		{
			Background.Disable ();
			Foreground.Disable ();
		}
		
		protected override void Enable()
		{
			Background.Enable ();
			Foreground.Enable ();
		}
	}
}
