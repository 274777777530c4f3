/*
 * A skill-style button created under a given parent, whose icon can be switched between view
 * models. Each view model's sprite is loaded once and cached in mData, so switching back and forth
 * does not reload it. Construction creates the view, applies the initial view model, forces a
 * layout rebuild on the parent, and then hands the view's UI event handlers to Clickable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.ViewModels;
using RENSAREN.UnityCommons.ResourceLoading;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UIController.Controls
{
	/// <summary>
	/// Pairs a view model with the sprite loaded from its icon path when the object is built.
	/// </summary>
	public class ButtonControlData
	{
		public IUIElementViewModel ViewModel;
		public Sprite Sprite;

		public ButtonControlData(IUIElementViewModel viewModel, LocalResourceLoader loader)
		{
			ViewModel = viewModel;
			Sprite = loader.LoadResource<Sprite>(viewModel.IconPath);
		}
	}

	public class ButtonControl : Clickable
	{
		public SkillButtonView View { get; private set; }

		private LocalResourceLoader mLocalResourceLoader;
		private Transform mParent;
		private readonly IUIElementViewModel mViewModel;

		private List<ButtonControlData> mData = new List<ButtonControlData>();

		public ButtonControl(IUIElementViewModel viewModel, Transform parent)
			: base(null)
		{
			mLocalResourceLoader = new LocalResourceLoader();
			mParent = parent;
			mViewModel = viewModel;
			
		    Init();
		}

		public void SetVisible(bool visible)
		{
			View.gameObject.SetActive(visible);
		}
		
		private void Init()
		{
			View = CreateView();
			SetFromViewModel(mViewModel);

			var parentRectTransform = mParent.GetComponent<RectTransform>();
			if (parentRectTransform != null)
			{
				// Rebuilds the parent layout immediately so it includes the new button.
				LayoutRebuilder.ForceRebuildLayoutImmediate(parentRectTransform);
			}

			Set(View.UIEventHandlers);
		}
		
		private SkillButtonView CreateView()
		{
			var view = new SkillButtonView();
			view.gameObject.transform.SetParent(mParent, false);
			view.gameObject.SetActive(true);

			return view;
		}

		public void SetFromViewModel(IUIElementViewModel viewModel)
		{
			// The cache is matched by reference, because == on an interface type compares
			// references; an equal but distinct view model loads its sprite again.
			var data = mData.FirstOrDefault(p => p.ViewModel == viewModel);
			if (data == null)
			{
				data = new ButtonControlData(viewModel, mLocalResourceLoader);
				mData.Add(data);
			}

			SetFromData(data);
		}

		private void SetFromData(ButtonControlData data)
		{
			View.Icon.sprite = data.Sprite;
		}

		public override void Dispose()
		{
			// Destroys the whole view object before the base Dispose.
			if (View.gameObject != null)
			{
				UnityEngine.Object.Destroy(View.gameObject);
			}

			base.Dispose();
		}

		public void SetToolTip(string title)
		{
			View.Text.Text = title;
		}

        public void Blink(bool b)
        {
            // Turns the colour-over-time component on or off and tells it the same state.
            View.IconChangeColorOverTime.enabled = b;
            View.IconChangeColorOverTime.Enable(b);
        }
    }
}
