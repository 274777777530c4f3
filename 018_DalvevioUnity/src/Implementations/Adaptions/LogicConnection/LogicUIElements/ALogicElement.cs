#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Unity.Interfaces.LogicConnection;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using RENSAREN.Core.Compability;
using RENSAREN.Core.Compability.Interfaces.Math;
using UnityEngine;

#endregion

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements
{
    /// <summary>
    /// This is the base for logic elements tied to one connector component. Subclasses supply the
    /// content components used for depth and pixel snapping.
    /// </summary>
    public abstract class ALogicElement : ILogicConnector, ILogicElement
    {
        private readonly OptionalComponentAccessor mOptionalComponents;

        private ILogicConnectorComponent mConnectorComponent;
        private OnMouseUpEventHandler mOnMouseUpInvoker;
        private OnMouseDownEventHandler mOnMouseDownInvoker;
        private OnClickEventHandler mOnClickInvoker;
        private OnMouseSelectionEventHandler mOnMouseSelectionInvoker;
        private OnMouseDeselectionEventHandler mOnMouseDeselectionInvoker;
        private OnMouseEnterEventHandler mOnMouseEnterInvoker;
        private OnMouseLeaveEventHandler mOnMouseLeaveInvoker;
        private OnDragEventHandler mOnDragInvoker;

        private OnToolTipOpeningEventHandler mOnToolTipOpeningInvoker;
        private OnToolTipClosingEventHandler mOnToolTipClosingInvoker;
        private OnEnabledEventHandler mOnEnabledInvoker;
        private OnDisabledEventHandler mOnDisabledInvoker;

        /// <summary>
        /// This stays null until the first Scale set, which stores the transform's starting scale
        /// in it.
        /// </summary>
        protected Vector3? mOldScale;
        /// <summary>
        /// Subclasses return the content components here. The depth methods and MakePixelPerfect
        /// enumerate them each time they are called.
        /// </summary>
        abstract protected IEnumerable<IBaseContentComponent> BaseContentComponents { get; }

        public OptionalComponentAccessor OptionalComponents
        {
            get
            {
                return mOptionalComponents;
            }
        }

        public void AddOptionalComponent(IExtensionComponentLogic component)
        {
            // Components are keyed by ComponentName. Adding a second component with the same name
            // replaces the first, and the first keeps its MainLogic pointing here.
            mComponents[component.ComponentName] = component;
            // The component gets a back reference to this element, and RemoveOptionalComponent
            // clears it again.
            component.MainLogic = this;
        }

        public void RemoveOptionalComponent(string componentName)
        {
            IExtensionComponentLogic component;
            // TryGetValue leaves component null when the name is unknown, so removing a missing
            // name does nothing and does not throw.
            mComponents.TryGetValue(componentName, out component);

            if (component != null)
            {
                // The back reference is cleared before the entry is dropped, so a removed
                // component no longer points at this element.
                component.MainLogic = null;
            }

            mComponents.Remove(componentName);
        }

        /// <summary>
        /// This gives read access to the optional components by name. It does not let callers add
        /// or remove them.
        /// </summary>
        public class OptionalComponentAccessor
        {
            private readonly ALogicElement mDataRef;

            public OptionalComponentAccessor(ALogicElement dataRef)
            {
                mDataRef = dataRef;
            }

            public IExtensionComponentLogic this[string componentName]
            {
                get
                {
                    // The dictionary indexer throws KeyNotFoundException for an unknown name,
                    // unlike RemoveOptionalComponent.
                    return mDataRef.mComponents[componentName];
                }

            }
        }

        readonly Dictionary<string, IExtensionComponentLogic> mComponents = new Dictionary<string, IExtensionComponentLogic>();


        /// <summary>
        /// The default factor is 1, meaning the original size.
        /// </summary>
        private float mScale = 1f;

        /// <summary>
        /// The optional component accessor is created here, and the name is set to a placeholder
        /// until a path is known.
        /// </summary>
        protected ALogicElement()
        {
            mOptionalComponents = new OptionalComponentAccessor(this);
            Children = new List<ILogicElement>();
            Name = "<not set>";
        }

        /// <summary>
        /// This constructor sets the tree position and a name built from the path. For example path
        /// "a/b" gives the name "path: a/b".
        /// </summary>
        protected ALogicElement(ILogicElement parent, string path)
        {
            mOptionalComponents = new OptionalComponentAccessor(this);
            Parent = parent;
            Path = path;
            // Each element starts with an empty child list, which Dispose later walks.
            Children = new List<ILogicElement>();
            Name = "path: " + path;
        }

        #region Public Implementation of ILogicElement

        public ILogicElement Parent { get; set; }

        public void InvokeOnMouseEnter()
        {
            // The element passes itself as the sender. All mouse and tooltip events use this same
            // pattern.
            FireOnMouseEnter(this, EventArgs.Empty);
        }

        public void InvokeOnMouseLeave()
        {
            FireOnMouseLeave(this, EventArgs.Empty);
        }

        public void InvokeOnMouseDown(Vector2 position)
        {
            // The Unity Vector2 is turned into the core Vector2D, so handlers do not depend on
            // Unity types.
            FireOnMouseDown(this, new MouseActionEventArgs(new Vector2D(position.x, position.y)));
        }

        public void InvokeOnMouseUp(Vector2 position)
        {
            FireOnMouseUp(this, new MouseActionEventArgs(new Vector2D(position.x, position.y)));
        }

        public void InvokeOnMouseClick(Vector2 position)
        {
            FireOnClick(this, new MouseActionEventArgs(new Vector2D(position.x, position.y)));
		}

        public void InvokeOnSelect(Vector2 position)
        {
            FireOnMouseSelection(this, new MouseActionEventArgs(new Vector2D(position.x, position.y)));
        }

        public void InvokeOnDeselect(Vector2 position)
        {
            FireOnMouseDeselection(this, new MouseActionEventArgs(new Vector2D(position.x, position.y)));
        }
        
        public void InvokeOnDrag(float dx, float dy, float deltaTime)
        {
            // dx and dy are the drag movement, and deltaTime is the time that movement took.
            FireOnDrag(this, new DragEventArgs(new Vector2D(dx, dy), deltaTime));
        }

        public void InvokeOnShowToolTip()
        {
            FireOnToolTipOpening(this, EventArgs.Empty);
        }

        public void InvokeOnHideToolTip()
        {
            FireOnToolTipClosing(this, EventArgs.Empty);
        }

        public void InvokeOnEnabled()
        {
            // This only raises the event. It does not change the connector's state.
            FireOnEnabled(this, EventArgs.Empty); 
        }

        public void InvokeOnDisabled()
        {
            FireOnDisabled(this, EventArgs.Empty);
        }

        public List<ILogicElement> Children { get; private set; }

        public ILogicConnectorComponent ConnectorComponent
        {
            get
            {
                return mConnectorComponent;
            }
            set
            {
                // Setting null detaches the connector. The old component keeps its LogicConnector
                // back reference.
                mConnectorComponent = value;

                if (value != null)
                {
                    // Each connector component points back to the element that owns it, so the two
                    // can reach each other.
                    mConnectorComponent.LogicConnector = this;
                }
            }
        }

        public string Path { get; private set; }

        public bool IsValid
        {
            get
            {
                // The element counts as valid only while a connector component is attached.
                // LocalPosition, Rotation, Scale, the Visible getter, IsEnabled and Focus all need
                // that connector.
                return !(mConnectorComponent == null);
            }
        }

        /// <summary>
        /// called when mouse up. do NOT try to set OnMouseUp= here!!! 
        /// </summary>
        public event OnMouseUpEventHandler OnMouseUp
        {
            add
            {
                //we do this, so we have some spare time left in between
                //and we disable "inlining" of our below function-wrappers
                AddHandler_OnMouseUp(value);
            }
            remove
            {
                //we do this, so we have some spare time left in between
                //and we disable "inlining" of our below function-wrappers
                RemoveHandler_OnMouseUp(value);
            }
        }

        /// <summary>
        /// Synchronized locks on this instance while the delegate is combined or removed. This
        /// keeps add and remove of one event from losing each other's change when called from
        /// several threads.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void RemoveHandler_OnMouseUp(OnMouseUpEventHandler value)
        {
            mOnMouseUpInvoker -= value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void AddHandler_OnMouseUp(OnMouseUpEventHandler value)
        {
            mOnMouseUpInvoker += value;
        }

        private void FireOnMouseUp(ILogicElement logicElement, MouseActionEventArgs mouseActionEventArgs)
        {
            // The handler test guards against a null invoker, since raising an event with no
            // subscribers would throw. Handlers run on the caller's thread, in the order they were
            // added.
            if (mOnMouseUpInvoker != null)
            {
                mOnMouseUpInvoker(logicElement, mouseActionEventArgs);
            }
        }

        /// <summary>
        /// called when mouse down. do NOT try to set OnMouseDown= here!!!
        /// </summary>
        public event OnMouseDownEventHandler OnMouseDown
        {
            add
            {
                //we do this, so we have some spare time left in between
                //and we disable "inlining" of our below function-wrappers
                AddHandler_OnMouseDown(value);
            }
            remove
            {
                //we do this, so we have some spare time left in between
                //and we disable "inlining" of our below function-wrappers
                RemoveHandler_OnMouseDown(value);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void RemoveHandler_OnMouseDown(OnMouseDownEventHandler value)
        {
            mOnMouseDownInvoker -= value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void AddHandler_OnMouseDown(OnMouseDownEventHandler value)
        {
            mOnMouseDownInvoker += value;
        }

        private void FireOnMouseDown(ILogicElement logicElement, MouseActionEventArgs mouseActionEventArgs)
        {
            if (mOnMouseDownInvoker != null)
            {
                mOnMouseDownInvoker(logicElement, mouseActionEventArgs);
            }
        }

        /// <summary>
        /// called when a click is registered. do NOT try to set OnClick= here!!!
        /// </summary>
        public event OnClickEventHandler OnClick
        {
            add
            {
                //we do this, so we have some spare time left in between
                //and we disable "inlining" of our below function-wrappers
                AddHandler_OnClick(value);
            }
            remove
            {
                //we do this, so we have some spare time left in between
                //and we disable "inlining" of our below function-wrappers
                RemoveHandler_OnClick(value);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void RemoveHandler_OnClick(OnClickEventHandler value)
        {
            mOnClickInvoker -= value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void AddHandler_OnClick(OnClickEventHandler value)
        {
            mOnClickInvoker += value;
        }

        private void FireOnClick(ILogicElement logicElement, MouseActionEventArgs mouseActionEventArgs)
        {
            if (mOnClickInvoker != null)
            {
                mOnClickInvoker(logicElement, mouseActionEventArgs);
            }
        }

        /// <summary>
        /// called when component is selected. do NOT try to set OnMouseSelection= here!!!
        /// </summary>
        public event OnMouseSelectionEventHandler OnMouseSelection
        {
            add
            {
                //we do this, so we have some spare time left in between
                //and we disable "inlining" of our below function-wrappers
                AddHandler_OnMouseSelection(value);
            }
            remove
            {
                //we do this, so we have some spare time left in between
                //and we disable "inlining" of our below function-wrappers
                RemoveHandler_OnMouseSelection(value);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void RemoveHandler_OnMouseSelection(OnMouseSelectionEventHandler value)
        {
            mOnMouseSelectionInvoker -= value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void AddHandler_OnMouseSelection(OnMouseSelectionEventHandler value)
        {
            mOnMouseSelectionInvoker += value;
        }

        private void FireOnMouseSelection(ILogicElement logicElement, MouseActionEventArgs mouseActionEventArgs)
        {
            if (mOnMouseSelectionInvoker != null)
            {
                mOnMouseSelectionInvoker(logicElement, mouseActionEventArgs);
            }
        }

        /// <summary>
        /// called when we receive a mouse deselction (after selection). do NOT try to set OnMouseDeSelection= here!!!
        /// </summary>
        public event OnMouseDeselectionEventHandler OnMouseDeselection
        {
            add
            {
                //we do this, so we have some spare time left in between
                //and we disable "inlining" of our below function-wrappers
                AddHandler_OnMouseDeselection(value);
            }
            remove
            {
                //we do this, so we have some spare time left in between
                //and we disable "inlining" of our below function-wrappers
                RemoveHandler_OnMouseDeselection(value);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void RemoveHandler_OnMouseDeselection(OnMouseDeselectionEventHandler value)
        {
            mOnMouseDeselectionInvoker -= value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void AddHandler_OnMouseDeselection(OnMouseDeselectionEventHandler value)
        {
            mOnMouseDeselectionInvoker += value;
        }

        private void FireOnMouseDeselection(ILogicElement logicElement, MouseActionEventArgs mouseActionEventArgs)
        {
            if (mOnMouseDeselectionInvoker != null)
            {
                mOnMouseDeselectionInvoker(logicElement, mouseActionEventArgs);
            }
        }

        /// <summary>
        /// called when mouse enters. do NOT try to set OnMouseEnter here!!!
        /// </summary>
        public event OnMouseEnterEventHandler OnMouseEnter
        {
            add
            {
                //we do this, so we have some spare time left in between
                //and we disable "inlining" of our below function-wrappers
                AddHandler_OnMouseEnter(value);
            }
            remove
            {
                //we do this, so we have some spare time left in between
                //and we disable "inlining" of our below function-wrappers
                RemoveHandler_OnMouseEnter(value);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void RemoveHandler_OnMouseEnter(OnMouseEnterEventHandler value)
        {
            mOnMouseEnterInvoker -= value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void AddHandler_OnMouseEnter(OnMouseEnterEventHandler value)
        {
            mOnMouseEnterInvoker += value;
        }

        private void FireOnMouseEnter(ILogicElement logicElement, EventArgs empty)
        {
            if (mOnMouseEnterInvoker != null)
            {
                mOnMouseEnterInvoker(logicElement, empty);
            }
        }

        /// <summary>
        /// called when mouse leaves. do NOT try to set OnMouseLeave= here!!!
        /// </summary>
        public event OnMouseLeaveEventHandler OnMouseLeave
        {
            add
            {
                //we do this, so we have some spare time left in between
                //and we disable "inlining" of our below function-wrappers
                AddHandler_OnMouseLeave(value);
            }
            remove
            {
                //we do this, so we have some spare time left in between
                //and we disable "inlining" of our below function-wrappers
                RemoveHandler_OnMouseLeave(value);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void RemoveHandler_OnMouseLeave(OnMouseLeaveEventHandler value)
        {
            mOnMouseLeaveInvoker -= value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void AddHandler_OnMouseLeave(OnMouseLeaveEventHandler value)
        {
            mOnMouseLeaveInvoker += value;
        }

        private void FireOnMouseLeave(ILogicElement logicElement, EventArgs empty)
        {
            if (mOnMouseLeaveInvoker != null)
            {
                mOnMouseLeaveInvoker(logicElement, empty);
            }
        }

        /// <summary>
        /// called when object is dragged. do NOT try to set OnDrag here!!!
        /// </summary>
        public event OnDragEventHandler OnDrag
        {
            add
            {
                //we do this, so we have some spare time left in between
                //and we disable "inlining" of our below function-wrappers
                AddHandler_OnDrag(value);
            }
            remove
            {
                //we do this, so we have some spare time left in between
                //and we disable "inlining" of our below function-wrappers
                RemoveHandler_OnDrag(value);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void RemoveHandler_OnDrag(OnDragEventHandler value)
        {
            mOnDragInvoker -= value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void AddHandler_OnDrag(OnDragEventHandler value)
        {
            mOnDragInvoker += value;
        }

        private void FireOnDrag(ILogicElement logicElement, DragEventArgs eventArgs)
        {
            if (mOnDragInvoker != null)
            {
                mOnDragInvoker(logicElement, eventArgs);
            }
        }

		//===============================================================================
		//===============OnToolTipOpening EventHandling==================================
        public event OnToolTipOpeningEventHandler OnToolTipOpening
        {
            add
            {
                //we do this, so we have some spare time left in between
                //and we disable "inlining" of our below function-wrappers
                AddHandler_OnToolTipOpening(value);
            }
            remove
            {
                //we do this, so we have some spare time left in between
                //and we disable "inlining" of our below function-wrappers
                RemoveHandler_OnToolTipOpening(value);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void RemoveHandler_OnToolTipOpening(OnToolTipOpeningEventHandler value)
        {
            mOnToolTipOpeningInvoker -= value;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void AddHandler_OnToolTipOpening(OnToolTipOpeningEventHandler value)
        {
            mOnToolTipOpeningInvoker += value;
        }

        private void FireOnToolTipOpening(ILogicElement logicElement, EventArgs empty)
        {
            if (mOnToolTipOpeningInvoker != null)
            {
                mOnToolTipOpeningInvoker(logicElement, empty);
            }
        }

		//===============================================================================
		//===============OnToolTipClosing EventHandling==================================
		
        public event OnToolTipClosingEventHandler OnToolTipClosing
        {
            add
            {
                //we do this, so we have some spare time left in between
                //and we disable "inlining" of our below function-wrappers
                AddHandler_OnToolTipClosing(value);
            }
            remove
            {
                //we do this, so we have some spare time left in between
                //and we disable "inlining" of our below function-wrappers
                RemoveHandler_OnToolTipClosing(value);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void RemoveHandler_OnToolTipClosing(OnToolTipClosingEventHandler value)
        {
            mOnToolTipClosingInvoker -= value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void AddHandler_OnToolTipClosing(OnToolTipClosingEventHandler value)
        {
            mOnToolTipClosingInvoker += value;
        }

        private void FireOnToolTipClosing(ILogicElement logicElement, EventArgs empty)
        {
            if (mOnToolTipClosingInvoker != null)
            {
                mOnToolTipClosingInvoker(logicElement, empty);
            }
        }

		//===============================================================================
		//===============OnEnabled EventHandling=========================================

        public event OnEnabledEventHandler OnEnabled
        {
            add
            {
                //we do this, so we have some spare time left in between
                //and we disable "inlining" of our below function-wrappers
                AddHandler_OnEnabled(value);
            }
            remove
            {
                //we do this, so we have some spare time left in between
                //and we disable "inlining" of our below function-wrappers
                RemoveHandler_OnEnabled(value);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void RemoveHandler_OnEnabled(OnEnabledEventHandler value)
        {
            mOnEnabledInvoker -= value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void AddHandler_OnEnabled(OnEnabledEventHandler value)
        {
            mOnEnabledInvoker += value;
        }

        private void FireOnEnabled(ILogicElement logicElement, EventArgs empty)
        {
            if (mOnEnabledInvoker != null)
            {
                mOnEnabledInvoker(logicElement, empty);
            }
        }

		//===============================================================================
		//===============OnDisabled EventHandling========================================

        public event OnDisabledEventHandler OnDisabled
        {
            add
            {
                //we do this, so we have some spare time left in between
                //and we disable "inlining" of our below function-wrappers
                AddHandler_OnDisabled(value);
            }
            remove
            {
                //we do this, so we have some spare time left in between
                //and we disable "inlining" of our below function-wrappers
                RemoveHandler_OnDisabled(value);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void RemoveHandler_OnDisabled(OnDisabledEventHandler value)
        {
            mOnDisabledInvoker -= value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void AddHandler_OnDisabled(OnDisabledEventHandler value)
        {
            mOnDisabledInvoker += value;
        }

        private void FireOnDisabled(ILogicElement logicElement, EventArgs empty)
        {
            if (mOnDisabledInvoker != null)
            {
                mOnDisabledInvoker(logicElement, empty);
            }
        }

        /// <summary>
        /// make this object pixel perfect sharp (if it has a renderer)
        /// </summary>
        public void MakePixelPerfect()
        {
            // ReSharper disable LoopCanBeConvertedToQuery
            foreach (var component in BaseContentComponents)
            {
                // Each content component makes itself pixel perfect. With no content components
                // this does nothing.
                component.MakePixelPerfect();
            }
            // ReSharper restore LoopCanBeConvertedToQuery
        }

        /// <summary>
        /// Add value to all my components depth properties
        /// </summary>
        /// <param name="depth">Value added to depth</param>
        public void AddDepth(int depth)
        {
            // ReSharper disable LoopCanBeConvertedToQuery
            foreach (var component in BaseContentComponents)
            {
                // Every content component is shifted by the same amount, so their order relative
                // to each other is kept. For example depths 3 and 5 with depth 10 become 13 and
                // 15. A negative value lowers them.
                component.Depth += depth;
            }
            // ReSharper restore LoopCanBeConvertedToQuery
        }

        public int GetDepthMin()
        {
            // MinAotCompatible is used instead of the plain Linq Min. An empty set of content
            // components can never give a minimum, so callers need at least one component.
            return BaseContentComponents.Select(component => component.Depth).MinAotCompatible();
        }

        public int GetDepthMax()
        {
            // This is the highest Depth among the content components, the counterpart of
            // GetDepthMin. The same need for at least one component applies.
            return BaseContentComponents.Select(component => component.Depth).MaxAotCompatible();
        }

        public Vector3 LocalPosition 
        { 
            get
            {
                return mConnectorComponent.GameObject.transform.localPosition;
            }
            set
            {
                mConnectorComponent.GameObject.transform.localPosition = value;
            }
        }

        public float Rotation
        {
            get
            {
                // The rotation is the local z Euler angle in degrees. The value the getter returns
                // may differ from the one set, for example -90 can read back as 270.
                return mConnectorComponent.GameObject.transform.localEulerAngles.z;
            }
            set
            {
                // Only the z angle is replaced. The x and y angles are read and written back
                // unchanged.
                Vector3 rotation = mConnectorComponent.GameObject.transform.localEulerAngles;
                mConnectorComponent.GameObject.transform.localEulerAngles = new Vector3(rotation.x, rotation.y, value);
            }
        }

        public float Scale
        {
            get
            {
                return mScale;
            }
            set
            {
                // The first set records the transform's own scale as the base. Every later value
                // multiplies that base, so scale changes never add up.
                if (mOldScale == null)
                {
                    // This needs a connector component with a GameObject at the first set. The
                    // captured base is never refreshed afterwards, even if the connector changes.
                    mOldScale = mConnectorComponent.GameObject.transform.localScale;
                }
                // The scale is always applied to the captured base scale, never to the current
                // one, so setting 2 and then 3 gives three times the original size, not six.
                // Setting 0 shrinks the transform to zero, but the base is kept, so a later
                // non-zero value restores the size.
                mConnectorComponent.GameObject.transform.localScale = mOldScale.Value * value;
                // The getter returns the factor itself, not the transform's scale. Before any set
                // it returns 1.
                mScale = value;
            }
        }

        public bool Visible
        {
            get
            {
                // activeSelf is the object's own flag. It can be true while a parent object is
                // inactive.
                return mConnectorComponent.GameObject.activeSelf;
            }
            set
            {
                // Unlike the getter, the setter checks for a missing connector. It then only logs
                // a warning and ignores the value.
                if (mConnectorComponent == null)
                {
                    Debug.LogWarning("ConnectorComponent == null");
                    return;
                }

                mConnectorComponent.GameObject.SetActive(value);
            }
        }

        public bool IsEnabled
        {
            get
            {
                return mConnectorComponent.IsEnabled;
            }
            set
            {
                // The enabled state lives on the connector component. This element keeps no copy
                // of it.
                mConnectorComponent.IsEnabled = value;

                // OnEnabled is raised on every change (enabled bindings read IsEnabled from it), and
                // OnDisabled too when disabling, after the connector has taken the new value, so
                // handlers read the updated state.
                InvokeOnEnabled();
                if (!value)
                {
                    InvokeOnDisabled();
                }
            }
        }

        

        public virtual void Dispose()
        {
            // Children are disposed before the list is cleared, so each child can release its own
            // connector and handlers first.
            foreach (var child in Children)
            {
                child.Dispose();
            }

            Children.Clear();

            // This goes through the property, so the null check there skips the back reference
            // assignment.
            ConnectorComponent = null;
            // Dropping the handler lists releases every subscriber, so the element no longer keeps
            // them alive.
            mOnMouseUpInvoker = null;
            mOnMouseDownInvoker = null;
            mOnClickInvoker = null;
            mOnMouseEnterInvoker = null;
            mOnMouseLeaveInvoker= null;
            mOnMouseSelectionInvoker= null;
            mOnDragInvoker= null;
            mOnToolTipOpeningInvoker= null;
            mOnToolTipClosingInvoker= null;
            mOnEnabledInvoker= null;
            mOnDisabledInvoker = null;
        }

        public string Name { get; private set; }

        public void Focus()
        {
            // Focus is handed to the connector component, which must be set.
            ConnectorComponent.Focus();
        }

        #endregion

        #region Delegates

        public delegate void OnClickEventHandler(ILogicElement logicElement, MouseActionEventArgs mouseActionEventArgs);

        public delegate void OnDisabledEventHandler(ILogicElement logicElement, EventArgs eventArgs);

        public delegate void OnDragEventHandler(ILogicElement logicElement, DragEventArgs eventArgs);

        public delegate void OnEnabledEventHandler(ILogicElement logicElement, EventArgs eventArgs);

        public delegate void OnMouseDeselectionEventHandler(ILogicElement logicElement, MouseActionEventArgs mouseActionEventArgs);

        public delegate void OnMouseDownEventHandler(ILogicElement logicElement, MouseActionEventArgs mouseActionEventArgs);

        public delegate void OnMouseEnterEventHandler(ILogicElement logicElement, EventArgs eventArgs);

        public delegate void OnMouseLeaveEventHandler(ILogicElement logicElement, EventArgs eventArgs);

        public delegate void OnMouseSelectionEventHandler(ILogicElement logicElement, MouseActionEventArgs mouseActionEventArgs);

        public delegate void OnMouseUpEventHandler(ILogicElement logicElement, MouseActionEventArgs mouseActionEventArgs);

        public delegate void OnToolTipClosingEventHandler(ILogicElement logicElement, EventArgs eventArgs);

        public delegate void OnToolTipOpeningEventHandler(ILogicElement logicElement, EventArgs eventArgs);

        #endregion
    }
}
