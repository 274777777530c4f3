/*
 * Wraps a table-style layout connector so logic code can add, remove, reorder, show or hide user
 * interface panels and trigger a reposition. Each call is forwarded unchanged to the connector,
 * and the element itself shows no content. Disposing first empties the table through the
 * connector, then runs the base disposal.
 */
namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements
{
    using System.Collections.Generic;

    using Dalvevio.Unity.Interfaces.LogicConnection;
    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

    public class LogicTablePositioned : ALogicElement, ILogicTablePositioned
    {
        public LogicTablePositioned(ILogicElement parent, string path) : base(parent, path)
        {
        }

        protected override IEnumerable<IBaseContentComponent> BaseContentComponents
        {
            get
            {
                yield break;
            }
        }

        /// <summary>
        /// The as-cast is null when the base connector is not a table connector, and every method
        /// below then throws NullReferenceException.
        /// </summary>
        private ITablePositionedConnectionComponent ConnectorComponent
        {
            get
            {
                return base.ConnectorComponent as ITablePositionedConnectionComponent;
            }
        }

        public void Reposition()
        {
            this.ConnectorComponent.Reposition();
        }

        public void AddSpacing()
        {
            this.ConnectorComponent.AddSpacing();
        }

        /// <summary>
        /// A call with a single panel binds here rather than to the params overload, because C#
        /// prefers the normal form over the expanded one.
        /// </summary>
        public void Add(IUserInterfaceBase panels)
        {
            this.ConnectorComponent.Add(panels);
        }

        public void SetElementVisibility(IUserInterfaceBase panel, bool isVisible)
        {
            this.ConnectorComponent.SetElementVisibility(panel, isVisible);
        }

        public void AddFirst(IUserInterfaceBase panel)
        {
            this.ConnectorComponent.AddFirst(panel);
        }

        public void MoveElementToEnd(IUserInterfaceBase panel)
        {
            this.ConnectorComponent.MoveElementToEnd(panel);
        }

        public void Remove(IUserInterfaceBase panels)
        {
            this.ConnectorComponent.Remove(panels);
        }

        public void ClearAllContent()
        {
            this.ConnectorComponent.ClearAllContent();
        }

        /// <summary>
        /// Takes two or more panels, or an existing array, and hands the whole array to the
        /// connector in one call.
        /// </summary>
        public void Add(params IUserInterfaceBase[] panels)
        {
            this.ConnectorComponent.Add(panels);
        }

        public override void Dispose()
        {
            // Empties the table first so the panels are removed before the base element is torn
            // down.
            this.ClearAllContent();
            base.Dispose();
        }
    }
}
