/*
 * Slider element that forwards value, step count and the background, foreground and thumb images
 * and colors to its connection component. It holds its own delegate for OnValueChanged.
 * InvokeOnValueChanged is public, so raising the event is left to the caller. The three images are
 * content components reported to the base class, and Dispose drops the subscribers after the base
 * cleanup.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements
{
    public class LogicSlider : ALogicElement, ILogicSlider
    {
        public LogicSlider(ILogicElement parent, string path) : base(parent, path)
        {
        }

        /// <summary>
        /// An as cast: a component of another type gives null, and properties then throw.
        /// </summary>
        private ISliderLogicConnectionComponent ConnectorComponent
        {
            get { return base.ConnectorComponent as ISliderLogicConnectionComponent; }
        }

        /// <summary>
        /// This delegate is null while nobody is subscribed.
        /// </summary>
        private EventHandler<ValueChangedEventArgs<float>> mOnValueChangedDelegate;
        public event EventHandler<ValueChangedEventArgs<float>> OnValueChanged
        {
            // Synchronized locks on the instance, so concurrent subscription changes do not drop
            // handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { mOnValueChangedDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { mOnValueChangedDelegate -= value; }
        }

        /// <summary>
        /// Raises the event with only the new value and does nothing without subscribers. Setting
        /// Value below does not call this.
        /// </summary>
        public void InvokeOnValueChanged(float value)
        {
            if (mOnValueChangedDelegate != null)
            {
                mOnValueChangedDelegate(this, new ValueChangedEventArgs<float>(value));
            }
        }
        
        /// <summary>
        /// The value is passed straight to the component, with no clamping here.
        /// </summary>
        public float Value
        {
            get { return ConnectorComponent.Value; }
            set { ConnectorComponent.Value = value; }
        }

        public int NumberOfSteps
        {
            get { return ConnectorComponent.NumberOfSteps; }
            set { ConnectorComponent.NumberOfSteps = value; }
        }

        public string Background
        {
            get { return ConnectorComponent.Background.Value; }
            set { ConnectorComponent.Background.Value = value; }
        }

        public UnityEngine.Color BackgroundColor
        {
            get { return ConnectorComponent.Background.Color; }
            set { ConnectorComponent.Background.Color = value; }
        }


        public string Foreground
        {
            get { return ConnectorComponent.Foreground.Value; }
            set { ConnectorComponent.Foreground.Value = value; }
        }

        public UnityEngine.Color ForegroundColor
        {
            get { return ConnectorComponent.Foreground.Color; }
            set { ConnectorComponent.Foreground.Color = value; }
        }

        /// <summary>
        /// The thumb is a third content component with its own image and color.
        /// </summary>
        public string Thumb
        {
            get { return ConnectorComponent.Thumb.Value; }
            set { ConnectorComponent.Thumb.Value = value; }
        }

        public UnityEngine.Color ThumbColor
        {
            get { return ConnectorComponent.Thumb.Color; }
            set { ConnectorComponent.Thumb.Color = value; }
        }

        /// <summary>
        /// Yields the background, the foreground and the thumb, in that order.
        /// </summary>
        protected override IEnumerable<IBaseContentComponent> BaseContentComponents
        {
            get
            {
                yield return ConnectorComponent.Background;
                yield return ConnectorComponent.Foreground;
                yield return ConnectorComponent.Thumb;
            }
        }

        /// <summary>
        /// Runs the base cleanup first, then releases the subscriber delegate.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            mOnValueChangedDelegate = null;
        }
    }
}
