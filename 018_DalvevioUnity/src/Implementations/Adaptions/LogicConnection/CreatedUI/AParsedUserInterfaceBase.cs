/*
 * Loads a UI prefab, either from the given asset bundle by the last segment of its path or through
 * UnityResources by the full path, and instantiates it. It then indexes every logic connection
 * component in the copy under a panel-relative key and binds the panel and each logic element to
 * the component whose key equals its Path. Next it lets the subclass build its logic class,
 * parents the copy under the anchor and hides it. InitializeWithAnchor is the only entry into this
 * sequence, it may run once, and Show throws until it has. Afterwards it initializes registered
 * subpanels under their parent element's game object and routes mouse enter and leave on each
 * element to the focus listener. The Visible override can defer showing and hiding: OnShow or
 * OnHide is raised, and ShowFinished or HideFinished completes the change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.NGUI.Internal;
using Dalvevio.Unity.ResourceLoading;
using RENSAREN.Core.Compability.Logging;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI
{
    /// <summary>
    /// Base for interfaces built from a prefab; the subclass supplies Panel, LogicElementList and
    /// InitializeLogicClass.
    /// </summary>
    public abstract class AParsedUserInterfaceBase : AUserInterfaceBase
    {
        #region Private Fields

        /// <summary>
        /// Anchor game object given to InitializeWithAnchor; the instance is parented under it, and
        /// IsChildOf compares against it.
        /// </summary>
        private GameObject mParent;
        private readonly String mPrefabPath;
        /// <summary>
        /// Set only at the end of Initialize; a second InitializeWithAnchor throws, and so does
        /// Show before the first.
        /// </summary>
        private bool mInitialized;
        private EventHandler<FocusEventArgs> mFocusListener;
        private Action<ILogicElement, EventArgs> mOnClickDelegate;
        /// <summary>
        /// Visibility as seen by observers; starts false and changes only in the Visible setter, so
        /// during a deferred hide it stays true until the hide completes.
        /// </summary>
        private readonly ObservableBool mObservableIsVisible = new ObservableBool(false);

        /// <summary>
        /// Enthält die Subpanels
        /// </summary>
        private Dictionary<ILogicElement, IList<AParsedUserInterfaceBase>> SubPanelDictionary { get; set; }
        protected AssetBundle Source { get; set; }

        /// <summary>
        /// When true, hiding raises OnHide and leaves the instance active until HideFinished is
        /// called.
        /// </summary>
        public bool UseNonDefaultHidingBehaviour { get; set; }
        /// <summary>
        /// When true, showing activates the instance at once, but OnShown is held back until
        /// ShowFinished is called.
        /// </summary>
        public bool UseNonDefaultShowingBehaviour { get; set; }
        #endregion

        #region Constructor

        /// <summary>
        /// Erstellt eine Userinterface Basis Klasse
        /// </summary>
        /// <param name="prefabPath">Pfad zum prefab</param>
        /// <param name="source">AssetBundle, aus der das Prefab gelesen wird</param>
        protected AParsedUserInterfaceBase(String prefabPath, AssetBundle source = null)
        {
            mPrefabPath = prefabPath;
            Source = source;
            SubPanelDictionary = new Dictionary<ILogicElement, IList<AParsedUserInterfaceBase>>();
        }
        #endregion

        #region Abstract & Virtual Methods

        /// <summary>
        /// Erstellt die Referenz-Klasse der UI
        /// </summary>
        protected abstract void InitializeLogicClass();

        #endregion

        #region Implementation of AUserInterfaceBase

        public override IObservableValue<bool> ObservableIsVisible
        {
            get { return mObservableIsVisible; }
        }

        public override ILogicPanel Panel { get; protected set; }

        /// <summary>
        /// True only when the given transform is the anchor's own transform; ancestors further up
        /// do not count.
        /// </summary>
        public override bool IsChildOf(Transform parent)
        {
            return mParent.transform == parent;
        }

        public override void InitializeWithAnchor(GameObject parent, EventHandler<FocusEventArgs> focusListener)
        {
            mFocusListener = focusListener;
            mParent = parent;

            if (!mInitialized)
            {
                Initialize();
            }
            else
            {
                throw new InvalidOperationException("Trying to attach an already initialized Userinterface.");
            }
            
            // Subpanels are initialized after Initialize, so the parent element's
            // ConnectorComponent has already been resolved and can serve as their anchor.
            foreach (var subPanel in SubPanelDictionary)
            {
                foreach (var anParsedUserInterfaceBase in subPanel.Value)
                {
                    anParsedUserInterfaceBase.InitializeWithAnchor(subPanel.Key.ConnectorComponent.GameObject, focusListener);
                }
            }

            // Null entries are skipped; mouse enter reports FocusEventArgs(false) and mouse leave
            // reports FocusEventArgs(true) to the listener.
            LogicElementList.Apply(e =>
            {
                if (e == null)
                {
                    return;
                }

                e.OnMouseEnter += OnElementSelect;
                e.OnMouseLeave += OnElementDeselect;
            });
        }
        #endregion

        #region Events

        public event Action OnShow
        {
            add { mOnShow += value; }
            remove { mOnShow -= value; }
        }

        public event Action OnHide
        {
            add { mOnHide += value; }
            remove { mOnHide -= value; }
        }

        #endregion

        #region Override Functions

        /// <summary>
        /// Guard ensures the prefab instance and references exist before base.Show sets Visible to
        /// true.
        /// </summary>
        public override void Show()
        {
            if (!mInitialized)
            {
                throw new InvalidOperationException("Trying to show an uninitialized UserInterface");
            }
            base.Show();
        }

        /// <summary>
        /// base.Hide sets Visible to false, which dispatches to this class's setter; because
        /// mIsHiding is true at that point, the setter takes the branch that deactivates the
        /// instance and clears mIsHiding.
        /// </summary>
        public void HideFinished()
        {
            base.Hide();
        }

        /// <summary>
        /// Completes a show started while UseNonDefaultShowingBehaviour is true: clears the showing
        /// flag so a later show can raise OnShow again, and raises OnShown.
        /// </summary>
        public void ShowFinished()
        {
            mIsShowing = false;
            InvokeOnShown();
        }
        #endregion

        #region Private Methods

        private void OnElementDeselect(ILogicElement sender, EventArgs eventArgs)
        {
            mFocusListener(sender, new FocusEventArgs(true));
        }

        private void OnElementSelect(ILogicElement sender, EventArgs eventArgs)
        {
            mFocusListener(sender, new FocusEventArgs(false));
        }

        /// <summary>
        /// Adds a subpanel that will be initialized with the parent
        /// </summary>
        /// <param name="parent">Logic element that is a parent Ngui Object</param>
        /// <param name="panel">Subpanel that needs to be initialized as well</param>
        protected void AddSubPanel(ILogicElement parent, AParsedUserInterfaceBase panel)
        {
            // Several subpanels can share one parent element; adding the same panel twice makes
            // its second InitializeWithAnchor throw.
            if (!SubPanelDictionary.ContainsKey(parent))
            {
                SubPanelDictionary.Add(parent, new List<AParsedUserInterfaceBase>());
            }
            SubPanelDictionary[parent].Add(panel);
        }

        /// <summary>
        /// Initializiert das Userinterface, falls noch nicht initialisiert.
        /// </summary>
        private void Initialize()
        {
            // ResolveReferences reads Panel and LogicElementList before InitializeLogicClass runs,
            // so both must already be assigned when InitializeWithAnchor is called.
            LoadPrefab();
            ResolveReferences();
            InitializeLogicClass();
            // Parenting happens after ResolveReferences, so the key-building walk up the hierarchy
            // ends at the prefab root instead of continuing into the anchor's ancestors.
            AttachToParent();

            mInitialized = true;
            // Starts hidden; with UseNonDefaultHidingBehaviour this raises OnHide instead of
            // deactivating immediately, and if the prefab was saved inactive the setter returns
            // early.
            Hide();
        }

        /// <summary>
        /// Puts the instance back at its parent's origin with no rotation and unit scale.
        /// </summary>
        public void ResetTransform()
        {
            Instance.transform.localPosition = Vector3.zero;
            Instance.transform.localRotation = Quaternion.identity;
            Instance.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Findet alle Referenzen, die im Prefab hinzugefügt worden sind.
        /// </summary>
        private void ResolveReferences()
        {
            var referenceDictionary = new Dictionary<String, AnLogicConnectionComponent>();
            CreateReferenceDictionary(Instance, referenceDictionary);
            ResolveReferences(referenceDictionary);
        }

        /// <summary>
        /// Erstellt eine Collection der Logic Connection Components:
        /// Jede Logic Connection Component wird mit einem Key in der Collection abgelegt, der folgender massen zusammengesetzt wird:
        /// PanelName/ElementName, bzw. PanelName/ParentElementName/ElementName
        /// Es wird die jeweils erste Connection Component in der Collection abgelegt, da die UI erlaubt, dass sich äußere Klone von innen kleineren Klonen darstellen.
        /// </summary>
        /// <param name="root">Rootobjekt des Prefabs</param>
        /// <param name="referenceDictionary">Collection, welche mit dem Namen und den beinhalteten Logic Connection Components gefüllt wird</param>
        private static void CreateReferenceDictionary(GameObject root, 
                                                      Dictionary<String, AnLogicConnectionComponent> referenceDictionary)
        {
            // First pass: every object carrying a PanelLogicConnectionComponent that has a parent,
            // which means every panel except one on the root, is destroyed with its whole subtree.
            var logicConnectionList = root.GetComponentsInChildren<AnLogicConnectionComponent>(true);

            foreach (var item in logicConnectionList)
            {
                // The null test skips components whose object was already destroyed as part of an
                // earlier item's subtree.
                if (
                    item != null && 
                    item is PanelLogicConnectionComponent &&
                    (item.gameObject != null) &&
                    item.gameObject.transform.parent != null)
                {
                    Object.DestroyImmediate(item.gameObject);
                }
               
            }

            // Re-queried so that the components of removed nested panels are not indexed.
            logicConnectionList = root.GetComponentsInChildren<AnLogicConnectionComponent>(true);

            foreach (var item in logicConnectionList)
            {
                // The path starts with the component's Name and prefixes transform names up to,
                // but excluding, the nearest UIPanel; for example, element "Ok" under "Buttons"
                // under a panel named "Main" gives "/Main/Buttons/Ok".
                var path = item.Name;
                var transform = item.transform.parent;
                while (transform != null && (transform.GetComponent<UIPanel>() == null))
                {
                    path = String.Format("{0}/{1}", transform.name, path);
                    transform = transform.parent;
                }
                // With no UIPanel above, the item's own transform supplies the panel name, so a
                // root panel named "Main" gets "/Main/Main"; that transform must carry a
                // PanelLogicConnectionComponent.
                var parent = transform != null ? transform : item.transform;
                var key = String.Format("/{0}/{1}", 
                    parent.GetComponent<PanelLogicConnectionComponent>().Name, 
                    path);

                // Duplicate keys are logged and skipped, so the first component found keeps the
                // key.
                if (referenceDictionary.ContainsKey(key))
                {
                    Debug.Log(String.Format("AParsedUserInterfaceBase: key already contained in dictionary {0}", key));
                    continue;  // Es wird jeweils der erste Eintrag, das äußere Element, verwendet!
                }
                referenceDictionary.Add(key, item);
            }
        }

        /// <summary>
        /// Lädt das Prefab aus den Ressourcen.
        /// </summary>
        private void LoadPrefab()
        {
            if (Source != null)
            {
                // Asset bundles are searched by the last path segment; "UI/Panels/Main" is looked
                // up as "Main", and if it is missing nothing is logged until the Instance check
                // below.
                var name = mPrefabPath.Split('/').Reverse().First();
                var containsAssetKey = Source.Contains(name);
                if (containsAssetKey)
                {
                    var prefab = Source.Load(name);
                    if (prefab != null)
                    {
                        Instance = Object.Instantiate(prefab) as GameObject;
                        Name = Instance.name;
                    }
                    else
                    {
                        Debug.LogError(String.Format("AParsedUserInterfaceBase: Couldn't load {0} from assetbundle {1}", name, Source.name));
                    }
                }
            }
            else
            {
                // Without an asset bundle, the full prefab path is loaded through UnityResources.
                var go = UnityResources.Instance.Load<GameObject>(mPrefabPath);
                if (go != null)
                {
                    Instance = Object.Instantiate(go);
                    Name = Instance.name;
                }
            }

            // Covers every failed branch; Initialize continues after this log.
            if (Instance == null)
            {
                Debug.LogError(String.Format("AParsedUserInterfaceBase: Couldn't load prefab {0}", mPrefabPath));
            }
        }

        /// <summary>
        /// Verknüpft alle Objekte zu einem GameObject Baum, damit Blattinstanzen mit ihren
        /// übergeordneten Objekten verknüpft sind
        /// </summary>
        private void AttachToParent()
        {
            if (mParent == null)
            {
                return;
            }
            // Setting transform.parent keeps the world pose and rewrites the local values, so the
            // saved local position is restored and the scale is combined; for example, anchor
            // scale (2,2,1) times instance scale (1,1,1) gives (2,2,1).
            var newPos = Instance.transform.localPosition;
            var newSize = Instance.transform.localScale;
            Instance.transform.parent = mParent.transform;
            Instance.transform.localScale = Vector3.Scale(mParent.transform.localScale, newSize);
            Instance.transform.localPosition = newPos;
        }

        /// <summary>
        /// Verknüpft das Panel und alle Logic Elemente mit ihren Logic Connection Components aus der mitgelieferten Collection
        /// </summary>
        /// <param name="referenceDictionary">Collection, welche mit den Namen und den beinhalteten Logic Connection Components gefüllt ist</param>
        private void ResolveReferences(IDictionary<string, AnLogicConnectionComponent> referenceDictionary)
        {
            // A null Panel is only logged here; ResolveConnectorReference then reports it as a
            // null element.
            if (Panel == null)
            {
                Logger.Error("AParsedUserInterfaceBase: Old panel that needs to be exported again! {0}", Instance.name);
            }
            ResolveConnectorReference(referenceDictionary, Panel);
            foreach (var logicUIElement in LogicElementList)
            {
                ResolveConnectorReference(referenceDictionary, logicUIElement);
            }
        }

        /// <summary>
        /// Findet die Logic Connection Components zu einem vorhanden ILogicElement anhand seines Namens.
        /// </summary>
        /// <param name="referenceDictionary">Collection, welche mit den Namen und den beinhalteten Logic Connection Components gefüllt ist</param>
        /// <param name="aLogicUIElement">Logic element wich must have a logic connection component</param>
        private static void ResolveConnectorReference(IDictionary<String, AnLogicConnectionComponent> referenceDictionary, ILogicElement aLogicUIElement)
        {
            if (aLogicUIElement == null)
            {
                Debug.LogError(String.Format("AParsedUserInterfaceBase: aLogicUIElement null"));
                return;
            }
            // Lookup is by exact Path; on a miss the element keeps whatever ConnectorComponent it
            // had.
            if (referenceDictionary.ContainsKey(aLogicUIElement.Path))
            {
                aLogicUIElement.ConnectorComponent = referenceDictionary[aLogicUIElement.Path];
            }
            else
            {
                Debug.LogError(String.Format("AParsedUserInterfaceBase: Missing Reference {0}", aLogicUIElement.Path));   
            }
        }

        #endregion

        #region Dispose

        public override void Dispose()
        {
            // Show and hide callbacks are dropped first, so no OnShow or OnHide can fire during
            // teardown.
            mOnShow = null;
            mOnHide = null;
            if (Instance != null)
            {
                // Unity's Destroy takes effect later in the frame, so the instance is detached
                // from the anchor now rather than lingering under it until then.
                Instance.transform.parent = null;
            }
            base.Dispose();
            // Subpanels are disposed after this panel's own elements and instance.
            foreach (var anParsedUserInterfaceBases in SubPanelDictionary)
            {
                foreach (var anParsedUserInterfaceBase in anParsedUserInterfaceBases.Value)
                {
                    anParsedUserInterfaceBase.Dispose();
                }
            }
            SubPanelDictionary.Clear();

            LogicElementList.Apply(e =>
            {
                e.OnMouseEnter -= OnElementSelect;
                e.OnMouseLeave -= OnElementDeselect;
            });
        }
        #endregion

        #region Logic Group

        public ILogicScrollbar ScrollBar { get; private set; }

        #endregion

        #region Overrides of AUserInterfaceBase

        public override bool Visible
        {
            get { return base.Visible; }
            set
            {
                // base.Visible reads activeSelf; during a deferred hide the instance is still
                // active, so a second hide passes this check and, with mIsHiding already true,
                // completes the hide immediately.
                if (base.Visible == value)
                {
                    return;
                }

                if (value)
                {
                    // Showing activates the panel and instance right away; only the OnShown
                    // notification can be deferred.
                    Panel.Visible = true;
                    base.Visible = true;
                    mObservableIsVisible.Value = true;
                    if (!mIsShowing)
                    {
                        // OnShow is raised once per show cycle, because mIsShowing stays true
                        // until ShowFinished or the default path clears it.
                        mIsShowHideAnimating.Value = true;
                        mIsShowing = true;
                        if (mOnShow != null)
                        {
                            mOnShow();
                        }
                    }

                    // Default behaviour completes the show at once; InvokeOnShown also resets
                    // IsShowHideAnimating to false.
                    if (!UseNonDefaultShowingBehaviour)
                    {
                        mIsShowing = false;
                        InvokeOnShown();
                    }
                }
                else
                {
                    // Starts a deferred hide: raises OnHide and returns with the instance still
                    // active; HideFinished later re-enters this setter to finish.
                    if (!mIsHiding && UseNonDefaultHidingBehaviour)
                    {
                        mIsShowHideAnimating.Value = true;
                        mIsHiding = true;
                        if (mOnHide != null)
                        {
                            mOnHide();
                        }
                    }
                    else
                    {
                        if (UseNonDefaultHidingBehaviour && !mIsHiding)
                        {
                            return;
                        }
                        // Actual hide: deactivation through base.Visible also raises OnHidden,
                        // then the observable follows and mIsHiding is cleared for the next cycle.
                        Panel.Visible = false;
                        base.Visible = false;
                        mObservableIsVisible.Value = false;
                        mIsHiding = false;
                    }
                }
            }
        }

        #endregion

        #region Fields

        private Action mOnShow;
        private Action mOnHide;

        private bool mIsHiding;
        private bool mIsShowing;
        private Action mOnHidden;

        #endregion
    }


}
