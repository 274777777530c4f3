/*
 * Keeps named objects in a dictionary and mirrors each key as an entry in an NGUI popup list. The
 * list shows exactly the keys added through the indexer and not since removed.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors.ContentComponents
{
    public class ObjectContainerComponent<T> : Interfaces.LogicConnection.LogicConnectors.ContentComponents.IObjectContainerComponent<T> where T : class
    {
        private UIPopupList UIPopUpList { get; set; }
        private Dictionary<string, T> Elements { get; set; }

        public ObjectContainerComponent( UIPopupList uiPopupList )
        {
            Elements = new Dictionary<string, T>();

            UIPopUpList = uiPopupList;
            // Clearing starts the popup empty with no selection, discarding any entries set up
            // beforehand.
            UIPopUpList.items.Clear();
            UIPopUpList.selection = null;
        }

        public void Remove( string key )
        {
            if ( Elements.ContainsKey( key ) )
                Elements.Remove( key );

            if ( UIPopUpList.items.Contains( key ) )
                UIPopUpList.items.Remove( key );
        }

        public T this[string key]
        {
            get
            {
                // Missing keys yield null, which the class constraint on T allows.
                return Elements.ContainsKey( key ) ? Elements[key] : null;
            }
            set
            {
                // Assigning an existing key replaces its object but keeps a single popup entry.
                // For example, setting "a" to x and then to y leaves one entry "a" holding y, and
                // entries appear in order of first assignment.
                Elements[key] = value;

                if ( !UIPopUpList.items.Contains( key ) )
                    UIPopUpList.items.Add( key );
            }
        }

        public IEnumerable<T> Values
        {
            get
            {
                return Elements.Values;
            }
        }
    }
}
