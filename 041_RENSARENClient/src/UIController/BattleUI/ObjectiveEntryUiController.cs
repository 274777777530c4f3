/*
 * Builds one row of the battle objectives list and keeps it up to date. The constructor
 * instantiates the prefab named by the objective's component under the given parent. Only if that
 * prefab loads does it bind the objective's text, visibility and style to the row. Dispose
 * releases the bindings and destroys the row, and it also works when no row was ever made.
 */
using System;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.ViewModels;
using RENSAREN.UnityCommons.Gameplay.MissionEnd;
using RENSAREN.UnityCommons.ResourceLoading;
using UnityEngine;
using UnityEngine.UI;
using Codify;
using Dalvevio.Unity.NGUI.DataBinding;



namespace RENSAREN.Client.UIController.BattleUI
{
    public class ObjectiveEntryUiController : IDisposable
    {
        private readonly BindingRepository mBindings = new BindingRepository();
        private readonly LocalResourceLoader mLocalResourceLoader = new LocalResourceLoader();
        private readonly BattleObjective mObjective;
        private readonly RectTransform mParent;
        private ObjectivesMainEntryView mView;

        public ObjectiveEntryUiController(BattleObjective objective, RectTransform parent)
        {
            mObjective = objective;
            mParent = parent;

            if (CreateView())
            {
                Setup();
            }
        }

        public void Dispose()
        {
            mBindings.Dispose();

            if (mView != null)
            {
                // Unity destroys objects at the end of the frame, so the row is detached first to
                // leave the parent's layout at once.
                mView.gameObject.transform.SetParent(null);
                UnityEngine.Object.Destroy(mView.gameObject);

                mView = null;
            }
        }

        private bool CreateView()
        {
            var path = mObjective.Component.PrefabPath;
            var prefab = mLocalResourceLoader.LoadResource<GameObject>(path);

            // A missing prefab leaves mView null and makes the constructor skip Setup, so the
            // entry has no row.
            if (prefab == null)
            {
                return false;
            }

            var go = UnityEngine.Object.Instantiate(prefab);
            mView = new ObjectivesMainEntryView(go);
            mView.gameObject.transform.SetParent(mParent, false);
            mView.gameObject.transform.localScale = Vector3.one;


            // Rebuilding the parent's layout right away positions the new row within the same
            // frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(mParent);

            return true;
        }

        private void Setup()
        {
            mBindings.Clear();
            mBindings.Bind(mObjective.CurrentText, t => { mView.Text.Text = t; });
            mBindings.Bind(mObjective.IsVisible, UIBindingExtensions.Visibility(mView));
            mBindings.Bind(mObjective.CurrentStyle, ApplyStyle);
            mBindings.Initialize();
        }

        private void ApplyStyle(BattleObjectiveStyle style)
        {
            if (style == null)
                return;

            // A style without an icon keeps the current sprite. Both color behaviours are still
            // switched on or off and given their ids every time.
            if (style.IconSprite != null)
            {
                mView.Icon.sprite = style.IconSprite;
            }

            mView.IconColorBehaviour.enabled = style.SetIconColor;
            mView.IconColorBehaviour.ColorId = style.IconColorId;

            mView.TextColorBehaviour.enabled = style.SetTextColor;
            mView.TextColorBehaviour.ColorId = style.TextColorId;
        }
    }
}
