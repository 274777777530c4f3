/*
 * Holds the instantiated UI game object and maps visibility to its active state. Hiding raises
 * OnHidden synchronously, while OnShown is raised only when a subclass calls InvokeOnShown; both
 * clear IsShowHideAnimating. It also covers positioning, anchoring, NGUI depth changes,
 * localization refresh over LogicElementList and disposal of the elements and the instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Unity.Interfaces.LogicConnection;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.NGUI.Internal;
using RENSAREN.Core.Compability.Logging;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI
{
    /// <summary>
    /// Basis für alle UI-Instanzen
    /// </summary>
    public abstract class AUserInterfaceBase : IUserInterfaceBase, INameProvider
    {
        #region Private Fields

        /// <summary>
        /// Referenz auf das UI-Gameobject der UI-Instanz
        /// </summary>
        protected GameObject Instance;

        private Action mOnHiddenDelegate;
        private Action mOnShownDelegate;
        /// <summary>
        /// Set true by subclasses when a show or hide starts; InvokeOnShown and InvokeOnHidden
        /// reset it to false.
        /// </summary>
        protected readonly ObservableBool mIsShowHideAnimating = new ObservableBool(false);

        #endregion

        #region Constructor

        protected AUserInterfaceBase()
        {
            // Placeholder until a subclass assigns the loaded instance's name.
            Name = "<not set>";
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Clears the animating flag before notifying, so OnHidden handlers already see
        /// IsShowHideAnimating as false.
        /// </summary>
        protected void InvokeOnHidden()
        {
            mIsShowHideAnimating.Value = false;
            if (mOnHiddenDelegate != null)
            {
                mOnHiddenDelegate();
            }
        }

        /// <summary>
        /// Same as InvokeOnHidden, for OnShown.
        /// </summary>
        protected void InvokeOnShown()
        {
            mIsShowHideAnimating.Value = false;
            if (mOnShownDelegate != null)
            {
                mOnShownDelegate();
            }
        }
        #endregion

        #region Properties
        
        public Vector3 Position
        {
            get { return Instance.transform.position; }
            set { Instance.transform.position = value; }
        }

        public Vector3 LocalPosition
        {
            get { return Instance.transform.localPosition; }
            set { Instance.transform.localPosition = value; }
        }

        public IList<ILogicElement> LogicElementList { get; protected set; }
        #endregion

        #region Implementation of IValidProvider

        /// <summary>
        /// Uses UnityEngine.Object's equality, so this also becomes false once the instance has
        /// been destroyed.
        /// </summary>
        public bool IsValid
        {
            get { return Instance != null; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// x and y become 0 under the anchor and the original local z is kept; for example,
        /// (5,3,-2) becomes (0,0,-2).
        /// </summary>
        public void AttachToAnchor(IAnchorWrapper parent)
        {
            var origPos = Instance.transform.localPosition;
            Instance.transform.parent = parent.GameObject.transform;
            Instance.transform.localPosition = new Vector3(Vector2.zero.x, Vector2.zero.y, origPos.z);
        }

        public virtual void Show()
        {
            Visible = true;
        }

        public virtual void Hide()
        {
            Visible = false;
        }

        public abstract void InitializeWithAnchor(GameObject parent, EventHandler<FocusEventArgs> eventHandler);

        public void RefreshLocalization()
        {
            // Only elements implementing ILocalizedLogicElement are refreshed; the others are
            // ignored.
            foreach (var localizedLogicElement in LogicElementList.OfType<ILocalizedLogicElement>())
            {
                localizedLogicElement.RefreshLocalization();
            }
        }

        public void AdjustDepth(int offset)
        {
            NGUITools.AdjustDepth(Instance, offset);
        }

        /// <summary>
        /// Adds the offset to every UIWidget, including inactive ones; depth 3 with offset 10
        /// becomes 13, and with no instance nothing happens.
        /// </summary>
        public void AdjustWidgetDepth(int offset)
        {
            if (Instance == null)
            {
                return;
            }
            var widgetList = Instance.GetComponentsInChildren<UIWidget>(true);
            for (int i = 0, imax = widgetList.Length; i < imax; ++i)
            {
                var w = widgetList[i];
                w.depth = w.depth + offset;
            }
        }
        #endregion

        #region Implementation of IDisposable

        /// <summary>
        /// Disposes and removes all logic elements, then destroys the instance; Unity performs the
        /// destroy later in the frame.
        /// </summary>
        public virtual void Dispose()
        {
            foreach (var logicElement in LogicElementList)
            {
                logicElement.Dispose();
            }
            LogicElementList.Clear();
            UnityEngine.Object.Destroy(Instance);
        }

        #endregion

        #region Implementation of IUserInterfaceBase

        public abstract bool IsChildOf(Transform parent);

        public virtual bool Visible
        {
            get
            {
                // Any failure while reading activeSelf, such as a null Instance, is logged with
                // the panel path and rethrown.
                try
                {
                    return Instance.activeSelf;
                }
                catch (Exception)
                {
                    Logger.Error("AUserInterfaceBase.Visible(): {0}", Panel.Path);
                    throw;
                }
            }
            set
            {
                // Only deactivation raises OnHidden here; activation leaves OnShown to subclasses.
                Instance.SetActive(value);
                if (!value)
                {
                    InvokeOnHidden();
                }
            }
        }

        public string Name { get; protected set; }

        public virtual event Action OnShown
        {
            add { mOnShownDelegate += value; }
            remove { mOnShownDelegate -= value; }
        }

        public virtual event Action OnHidden
        {
            add { mOnHiddenDelegate += value; }
            remove { mOnHiddenDelegate -= value; }
        }

        #endregion

        #region Abstract Members

        public abstract ILogicPanel Panel { get; protected set; }
        public abstract IObservableValue<bool> ObservableIsVisible { get; }

        public IObservableValue<bool> IsShowHideAnimating
        {
            get { return mIsShowHideAnimating; }
        }

        #endregion
    }
}
