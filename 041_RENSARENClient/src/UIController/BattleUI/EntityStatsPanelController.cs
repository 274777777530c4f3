/*
 * Shows a battle panel with either the translated names of up to two entities or one character's
 * name with one health pip per current health point. The panel's root transform and its view are
 * always shown and hidden together. Each Show call hides the panel first, so a call that finds
 * nothing to display leaves it hidden. Character mode keeps live bindings to the view model that
 * redraw the pips and hide them on death; every character Show replaces these bindings, and
 * Dispose releases them.
 */
namespace RENSAREN.Client.UIController.BattleUI
{
    using System.Collections.Generic;
    using System.Linq;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
    using Dalvevio.Unity.NGUI.DataBinding;
    using RENSAREN.Client.ViewModels;
    using RENSAREN.Client.Visualization;
    using RENSAREN.Client.Visualization.Agents;
    using RENSAREN.Core.Compatibility.Coverage;
    using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
    using RENSAREN.Client.UserInterface;
    using UnityEngine;

    [IgnoreForCoverage]
    public class EntityStatsPanelController : System.IDisposable
    {
        /// <summary>
        /// Caps the entity-name mode: if five entities are passed, only the first two in
        /// enumeration order are looked up.
        /// </summary>
        private static readonly int MAX_ENTITIES = 2;
        private readonly BindingRepository mBindings = new BindingRepository();
        private readonly IChanceForSuccessData mChanceForSuccessData;
        private readonly RectTransform mParent;
        private readonly IVisualEntityRegistry mRegistry;
        private readonly ISelection mSelection;
        private readonly List<EntityStatsPanelView.HealthPointView> mHealthPointViews = new List<EntityStatsPanelView.HealthPointView>();
        private readonly EntityStatsPanelView mView;
        private readonly ICharacterViewModel mViewModel;
        private bool mIsDead;
        private RectTransform mRoot;
        private int mOldHealth;

        public EntityStatsPanelController(RectTransform root, RectTransform parent, IChanceForSuccessData chanceForSuccessData, ISelection selection, IVisualEntityRegistry visualRegistry)
        {
            mRegistry = visualRegistry;
            mParent = parent;
            mRoot = root;
            mChanceForSuccessData = chanceForSuccessData;
            mSelection = selection;

            mView = CreateView(mParent);
            // The panel starts hidden until one of the Show overloads finds something to display.
            SetVisible(false);
        }

        private EntityStatsPanelView CreateView(RectTransform parent)
        {
            var view = new EntityStatsPanelView();
            view.gameObject.transform.SetParent(parent, false);
            return view;
        }

        public void Dispose()
        {
            // Disposing the bindings first stops health callbacks before the view they write to is
            // destroyed; the root passed in is only toggled here and is not destroyed.
            mBindings.Dispose();
            Object.Destroy(mView.gameObject);
        }

        public void SetVisible(bool visible)
        {
            mRoot.gameObject.SetActive(visible);
            mView.gameObject.SetActive(visible);
        }

        public void Show(IEnumerable<Entity> entities)
        {
            // Hiding first means a null list, an empty list, or entities missing from the visual
            // registry all end with the panel hidden.
            SetVisible(false);
            if (entities != null && entities.Any())
            {
                var names = string.Empty;
                for (var i = 0; i < MAX_ENTITIES && i < entities.Count(); ++i)
                {
                    var entity = entities.ElementAt(i);

                    IVisualEntity visualEntity;
                    if (mRegistry.TryGet(entity.Id, out visualEntity))
                    {
                        // Entities missing from the registry are skipped without leaving a blank
                        // line; if only the second entity resolves, the text is just its
                        // translated name.
                        if (!string.IsNullOrEmpty(names))
                            names += "\n";
                        names += LocalizationManager.Translate(visualEntity.DisplayName);
                    }
                }

                if (!string.IsNullOrEmpty(names))
                {
                    mView.Name.Text = names;
                    mView.HealthGroup.gameObject.SetActive(false);

                    SetVisible(true);
                }
            }
        }

        public void Show(ICharacterViewModel viewModel)
        {
            // Old bindings are cleared before the null check, so even a null view model stops
            // updates from the previous character.
            mBindings.Clear();

            if (viewModel == null)
            {
                SetVisible(false);
                return;
            }

            mView.Name.Text = LocalizationManager.Translate(viewModel.CharacterName);
            mView.HealthGroup.gameObject.SetActive(true);

            var healthComponent = viewModel.VisualEntity.Entity.GetComponent<HealthStateComponent>();

            // Seeds the dead flag from the entity's current health state; UpdateHealthState can
            // only set it to true, so it becomes false again only through a later Show.
            mIsDead = healthComponent.CurrentState.Id == Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs.States.Dead;
            // Both health values feed one callback, which rebuilds all pips whenever either value
            // changes.
            mBindings.MultiValue(viewModel.MaximumHealth, viewModel.CurrentHealth, UpdateHealth);
            mBindings.Bind(viewModel.HealthState, UpdateHealthState);
            mBindings.Initialize();

            SetVisible(true);
        }

        private void UpdateHealthState(int healthState)
        {
            if (healthState == Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs.States.Dead)
            {
                mIsDead = true;
                mView.HealthGroup.gameObject.SetActive(false);
            }
        }

        private void UpdateHealth(int maxHealth, int currentHealth)
        {
            // Rebuilds from scratch: existing pips are destroyed, then one clone of the
            // HealthPoint template is made per current health point, so a current health of 3
            // gives three pips and zero or less gives none.
            foreach (var view in mHealthPointViews)
                Object.Destroy(view.gameObject);
            mHealthPointViews.Clear();

            for (int i = 0; i < currentHealth; i++)
            {
                var view = new EntityStatsPanelView.HealthPointView(mView.HealthPoint.CloneAndActivate());
                mHealthPointViews.Add(view);
            }
        }
    }
}
