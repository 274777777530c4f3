/*
 * A Clickable whose selected state lives in a shared group handler rather than in the control
 * itself. The group's OnValueChanged, filtered to this toggle, updates the images and raises
 * OnSelected or OnDeselected. Clicking an already selected toggle turns the whole group off and
 * then raises OnDeselectedSelf. Clicking an unselected toggle only raises OnClick; it becomes
 * selected only through Select. Hover and drag swap the images between their normal, mouse-over
 * and pressed states.
 */
using System;
using Dalvevio.Unity.UnityUI;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UIController.Controls
{
	public class ToggleControl : Clickable
	{
		private readonly IToggleGroupHandler mGroupHandler;
		private readonly ToggleImages mImages;

		private Action mOnSelected;
		private Action mOnDeselectedSelf;
		private Action mOnDeselected;

		public event Action OnSelected
		{
			add { mOnSelected += value; }
			remove { mOnSelected -= value; }
		}

		public event Action OnDeselectedSelf
		{
			add { mOnDeselectedSelf += value; }
			remove { mOnDeselectedSelf -= value; }
		}

		public event Action OnDeselected
		{
			add { mOnDeselected += value; }
			remove { mOnDeselected -= value; }
		}

		public ToggleControl(IToggleGroupHandler groupHandler, UIEventHandlers uiEventHandlers, ToggleImages images)
			: base(uiEventHandlers)
		{
			mGroupHandler = groupHandler;
			mImages = images;

			if (mImages != null)
			{
				// Images start in the unselected state, matching the group's initial off value.
				mImages.SetSelected(false);
			}

			mGroupHandler.Register(this);
			// Every toggle in the group receives every change, so OnValueChanged filters for this
			// instance.
			mGroupHandler.OnValueChanged += OnValueChanged;

			OnMouseEnter += () =>
			{
				if (mImages != null) mImages.SetImage(mImages.MouseOver);
			};

			OnMouseExit += () =>
			{
				if (mImages != null) mImages.SetImage(mImages.Normal);
			};

			OnBeginDrag += () =>
			{
				if (mImages != null) mImages.SetImage(mImages.Pressed);
			};

			OnEndDrag += () =>
			{
				if (mImages != null) mImages.SetImage(mImages.Normal);
			};
        }

		private void OnValueChanged(ToggleControl toggle, bool isSelected)
		{
			if (toggle == this)
			{
				if (mImages != null) mImages.SetSelected(isSelected);

				if (isSelected)
				{
					Invoke(mOnSelected);
				}
				else
				{
					Invoke(mOnDeselected);
				}
			}
		}

		protected override void InternalClick()
		{
			// The group change raises OnDeselected first, and OnDeselectedSelf follows.
			if (IsSelected)
			{
				mGroupHandler.SetAllTogglesOff();
				Invoke(mOnDeselectedSelf);
			}
			else
			{
				base.InternalClick();
			}
		}

		public override void Dispose()
		{
			mGroupHandler.Unregister(this);
			base.Dispose();
		}

		public bool IsSelected
		{
			// Asks the group each time; a toggle that is not registered never reports as selected.
			get { return mGroupHandler.GetSelectedToggle() == this; }
		}

		public void Select()
		{
			mGroupHandler.SetSelected(this);
		}

		public void DeSelect()
		{
			mGroupHandler.SetAllTogglesOff();
		}

		/// <summary>
		/// Only this toggle's own handler is detached, so any toggles that Select turns off still
		/// raise their OnDeselected.
		/// </summary>
		public void SelectVisually()
		{
			// Remove event to avoid invoking OnSelected etc.
			mGroupHandler.OnValueChanged -= OnValueChanged;
			Select();
			// Manually invoke images selection and restore Control events
			if (mImages != null) mImages.SetSelected(true);
			mGroupHandler.OnValueChanged += OnValueChanged;
		}
	}
}
