/*
 * Base for UI controls that turn pointer events from a UIEventHandlers into plain Action events.
 * Set subscribes to the handlers' click, enter, exit and drag events and forwards each to a
 * protected virtual hook, which subclasses can override. Left clicks reach the parameterless
 * InternalClick and right clicks raise OnRightClick; other buttons are ignored. Every event is
 * raised through Invoke, so an event with no subscribers does nothing.
 */
using System;
using Dalvevio.Unity.UnityUI;
using RENSAREN.Core.Compatibility;
using UnityEngine.EventSystems;

namespace RENSAREN.Client.UIController.Controls
{
	public abstract class Clickable : IDisposable
	{
		private UIEventHandlers mHandlers;

		private Action mOnMouseEnter;
		private Action mOnClick;
		private Action mOnRightClick;
		private Action mOnMouseExit;
		private Action mOnBeginDrag;
		private Action mOnEndDrag;

		public event Action OnMouseEnter
		{
			add { mOnMouseEnter += value; }
			remove { mOnMouseEnter -= value; }
		}

		public event Action OnClick
		{
			add { mOnClick += value; }
			remove { mOnClick -= value; }
		}

		public event Action OnRightClick
		{
			add { mOnRightClick += value; }
			remove { mOnRightClick -= value; }
		}

		public event Action OnMouseExit
		{
			add { mOnMouseExit += value; }
			remove { mOnMouseExit -= value; }
		}

		public event Action OnBeginDrag
		{
			add { mOnBeginDrag += value; }
			remove { mOnBeginDrag -= value; }
		}
		
		public event Action OnEndDrag
		{
			add { mOnEndDrag += value; }
			remove { mOnEndDrag -= value; }
		}

		/// <summary>
		/// A null argument subscribes nothing; subclasses can call Set later once their view
		/// exists.
		/// </summary>
		public Clickable(UIEventHandlers uiEventHandlers)
		{
			Set(uiEventHandlers);
		}

		/// <summary>
		/// Each call subscribes to the given handlers again, and earlier subscriptions stay in
		/// place.
		/// </summary>
		protected void Set(UIEventHandlers uiEventHandlers)
		{
			mHandlers = uiEventHandlers;
			
			if (mHandlers != null)
			{
				mHandlers.OnPointerClickEvent += InternalClick;
				mHandlers.OnPointerEnterEvent += p =>
				{
					InternalMouseEnter();
				};
				mHandlers.OnPointerExitEvent += p =>
				{
					InternalMouseExit();
				};
				mHandlers.OnBeginDragEvent += p =>
				{
					InternalBeginDrag();
				};
				mHandlers.OnEndDragEvent += p =>
				{
					InternalEndDrag();
				};
			}
		}

		/// <summary>
		/// Guards against events that have no subscribers.
		/// </summary>
		protected void Invoke(Action action)
		{
			if (action != null)
			{
				action();
			}
		}

		protected virtual void InternalMouseEnter()
		{
			Invoke(mOnMouseEnter);
		}

		protected virtual void InternalMouseExit()
		{
			Invoke(mOnMouseExit);
		}

		protected virtual void InternalClick(PointerEventData data)
		{
			// Buttons other than left and right, such as the middle button, raise nothing.
			switch (data.button)
			{
				case PointerEventData.InputButton.Left:
					InternalClick();
					break;
                case PointerEventData.InputButton.Right:
                    Invoke(mOnRightClick);
                    break;
            }
        }

		/// <summary>
		/// A left click arrives here through the PointerEventData overload, so subclasses such as
		/// ToggleControl can override it.
		/// </summary>
		protected virtual void InternalClick()
		{
			Invoke(mOnClick);
		}

		protected virtual void InternalBeginDrag()
		{
			Invoke(mOnBeginDrag);
		}

		protected virtual void InternalEndDrag()
		{
			Invoke(mOnEndDrag);
		}

		/// <summary>
		/// The base holds nothing to release; subclasses override this and call it last.
		/// </summary>
		public virtual void Dispose()
		{
		}
	}
}
