/*
 * Progress bar element that forwards its value, its step count and the background and foreground
 * images and colors to its connection component. Background and foreground are separate content
 * components, and both are reported to the base class. Every property reads and writes the
 * component directly on each access.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using System.Collections.Generic;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements
{
    public class LogicProgressbar : ALogicElement, ILogicProgressbar
    {
        public LogicProgressbar(ILogicElement parent, string path) : base(parent, path)
        {
        }

        /// <summary>
        /// An as cast: a component of another type gives null, and every property below then throws
        /// on access.
        /// </summary>
        private IProgressBarLogicConnectionComponent ConnectorComponent
        {
            get { return base.ConnectorComponent as IProgressBarLogicConnectionComponent; }
        }


        /// <summary>
        /// No clamping or rounding happens here; Value and NumberOfSteps are passed to the
        /// component unchanged.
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

        public Color BackgroundColor
        {
            get { return ConnectorComponent.Background.Color; }
            set { ConnectorComponent.Background.Color = value; }
        }


        /// <summary>
        /// The foreground image and color live on their own content component, separate from the
        /// background.
        /// </summary>
        public string Foreground
        {
            get { return ConnectorComponent.Foreground.Value; }
            set { ConnectorComponent.Foreground.Value = value; }
        }

        public Color ForegroundColor
        {
            get { return ConnectorComponent.Foreground.Color; }
            set { ConnectorComponent.Foreground.Color = value; }
        }

        /// <summary>
        /// Lazy iterator that yields the background first, then the foreground.
        /// </summary>
        protected override IEnumerable<IBaseContentComponent> BaseContentComponents
        {
            get
            {
                yield return ConnectorComponent.Background;
                yield return ConnectorComponent.Foreground;
            }
        }
    }
}
