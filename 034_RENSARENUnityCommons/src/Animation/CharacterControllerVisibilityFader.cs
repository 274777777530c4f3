/*
 * Fades a character in or out by swapping each renderer's materials for copies of a shared fade
 * material and driving the alpha of their color. Setting Visible only records the target;
 * UpdateVisibility must run every frame to advance the fade. On a fade's first step it re-enables
 * renderers, colliders, anchors and the IK component when fading in, and at zero alpha it switches
 * them off. The replaced materials are kept per renderer while transparent and put back at full
 * alpha, and MaterialsChanged reports each renderer whose material array was swapped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.UnityCommons.Animation
{
	public class CharacterControllerVisibilityFader
	{
		private readonly Dictionary<Renderer, Material[]> mDefaultMaterials = new Dictionary<Renderer, Material[]>();

		private readonly IAnchorController mAnchors;
		private readonly IUnityComponentCollection mComponents;

		private readonly Material mFadeMaterial;

		private float mCurrentAlpha;

		private float mFadeDuration;

		private VisibilityState mFadeState;

		private bool mIsTransparent;

		private float mT;

		private bool mVisible;
		private bool mDeactiveRendersIfInvisible = true;

		public CharacterControllerVisibilityFader(
			IUnityComponentCollection components,
			IAnchorController anchors,
			bool fadeInOnStartup,
			bool startupVisibility,
			float initialFadeDuration = 2f)
		{
			mComponents = components;
			mAnchors = anchors;
			mFadeDuration = initialFadeDuration;
			mFadeMaterial = Resources.Load<Material>("Materials/Characters/CharacterFadeMaterial");
			SetupStartupVisibility(fadeInOnStartup, startupVisibility);
		}

		/// <summary>
		/// Each check needs target, alpha and state to agree, so changing Visible makes
		/// UpdateVisibility work again.
		/// </summary>
		private bool FadeInFinished => Visible && mCurrentAlpha >= 1f && mFadeState == VisibilityState.Visible;
		public bool FadeOutFinished => !Visible && mCurrentAlpha <= 0f && mFadeState == VisibilityState.Invisible;

		public bool Visible
		{
			get { return mVisible; }
			set
			{
				if(mVisible != value)
				{
					mVisible = value;
					float fromAlpha = value ? 0f : 1f;
					// Keeps a reversed fade continuous: at alpha 0.3 switching to invisible gives
					// mT = |0.3 - 1| = 0.7, and Lerp(1, 0, 0.7) returns 0.3.
					mT = Mathf.Abs(mCurrentAlpha - fromAlpha);
				}
			}
		}

		public void SetFadeDuration(float duration)
		{
			mFadeDuration = duration;
		}

		public void UpdateVisibility()
		{
			if(FadeInFinished)
			{
				return;
			}

			if(FadeOutFinished)
			{
				return;
			}

			// A new fade restarts progress at zero and switches components back on before fading
			// in, so the character is active while it appears.
			if(mFadeState != VisibilityState.Fading)
			{
				mT = 0f;

				if(Visible)
				{
					SetRendererEnabled(true);
					SetColliderEnabled(true);
					SetAnchorsEnabled(true);
					SetUpdateFinalIkBehaviour(true);
				}

				mFadeState = VisibilityState.Fading;

				SwitchToTransparent();
			}

			// Progress rises by frame time over duration; with duration 2, half a second adds
			// 0.25.
			mT += Time.deltaTime / mFadeDuration;
			float toAlpha = Visible ? 1f : 0f;
			float fromAlpha = Visible ? 0f : 1f;
			mCurrentAlpha = Mathf.Lerp(fromAlpha, toAlpha, Mathf.Clamp01(mT));

			// Full alpha ends the fade and puts the stored materials back; zero alpha keeps the
			// fade materials but switches the components off.
			if(mCurrentAlpha >= 1f)
			{
				mFadeState = VisibilityState.Visible;

				SwitchToOpaque();
			}
			else if(mCurrentAlpha <= 0f)
			{
				mFadeState = VisibilityState.Invisible;
				
				if(mDeactiveRendersIfInvisible)
				{
					SetRendererEnabled(false);
				}
				
				SetAnchorsEnabled(false);
				SetColliderEnabled(false);
				SetUpdateFinalIkBehaviour(false);
			}

			SetFadeValue(mCurrentAlpha);
		}

		private void SetUpdateFinalIkBehaviour(bool state)
		{
			mComponents.UpdateFinalIkComponent.enabled = state;
		}

		private void SetAnchorsEnabled(bool enabled)
		{
			mAnchors.SetAll(enabled);
		}

		private void SetColliderEnabled(bool enabled)
		{
			foreach(Collider collider in mComponents.Colliders)
			{
				collider.enabled = enabled;
			}
		}

		private void SetupStartupVisibility(bool fadeInOnStartup, bool startupVisibility)
		{
			// Without fade-in alpha starts at 1, so a visible startup already counts as finished
			// and UpdateVisibility does nothing.
			mCurrentAlpha = fadeInOnStartup ? 0f : 1f;
			Visible = startupVisibility;
			mFadeState = startupVisibility ? VisibilityState.Visible : VisibilityState.Invisible;
		}

		private void SwitchToTransparent()
		{
			if(mIsTransparent)
			{
				return;
			}

			mIsTransparent = true;

			foreach(Renderer renderer in mComponents.Renderers)
			{
				Material[] defaultMaterials = renderer.materials;
				// Stored so SwitchToOpaque can put these materials back on this renderer.
				mDefaultMaterials[renderer] = defaultMaterials;

				Material[] fadeMaterials = new Material[defaultMaterials.Length];
				for(int ii = 0; ii < defaultMaterials.Length; ++ii)
				{
					Material material = defaultMaterials[ii];
					// Each fade copy keeps only the main texture of the material it replaces.
					fadeMaterials[ii] = new Material(mFadeMaterial)
					{
						mainTexture = material.mainTexture
					};
				}

				renderer.materials = fadeMaterials;

				InvokeMaterialsChanged(renderer);
			}
		}

		private void SwitchToOpaque()
		{
			if(!mIsTransparent)
			{
				return;
			}

			mIsTransparent = false;

			foreach(Renderer renderer in mComponents.Renderers)
			{
				Material[] defaultMaterials;

				if(mDefaultMaterials.TryGetValue(renderer, out defaultMaterials))
				{
					renderer.materials = defaultMaterials;

					InvokeMaterialsChanged(renderer);
				}
			}

			// Emptied so the next SwitchToTransparent records fresh materials.
			mDefaultMaterials.Clear();
		}

		public event Action<Renderer> MaterialsChanged;

		private void InvokeMaterialsChanged(Renderer charRenderer)
		{
			MaterialsChanged?.Invoke(charRenderer);
		}

		private enum VisibilityState
		{
			Visible,
			Invisible,
			Fading
		}

		private void SetRendererEnabled(bool isEnabled)
		{
			foreach(Renderer renderer in mComponents.Renderers)
			{
				renderer.enabled = isEnabled;
			}
		}

		private void SetFadeValue(float fadeValue)
		{
			foreach(Renderer renderer in mComponents.Renderers)
			{
				foreach(Material material in renderer.materials)
				{
					// Materials without a _Color property are skipped and keep their alpha.
					if(material.HasProperty("_Color"))
					{
						Color color = material.color;
						color.a = fadeValue;
						material.color = color;
					}
				}
			}
		}

		public void SetRendererDisabledIfInvisible(bool deactivateRenderers)
		{
			bool previousValue = mDeactiveRendersIfInvisible;
			mDeactiveRendersIfInvisible = deactivateRenderers;

			if(previousValue != mDeactiveRendersIfInvisible)
			{
				// Takes effect at once only when fully invisible; otherwise it is applied when a
				// fade-out completes. Colliders and anchors are left as they are.
				if(!mDeactiveRendersIfInvisible && mCurrentAlpha <= 0f)
				{
					SetRendererEnabled(true);
					SetUpdateFinalIkBehaviour(true);
				}

				if(mDeactiveRendersIfInvisible && mCurrentAlpha <= 0f)
				{
					SetRendererEnabled(false);
					SetUpdateFinalIkBehaviour(false);
				}
			}
		}
	}
}
