/*
 * Creates a UI element for each collection item by choosing a template entry from the item's
 * runtime type. The parameter list passed to the base is empty, so creation always receives null
 * as its parameter. Items that the chosen entry's Filter rejects produce null and are left without
 * an element, so the base never tracks or disposes them.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class MultiplePanelTemplatedCollectionBinding<TCollection> : ATemplatedCollectionBinding<TCollection, IUserInterfaceBase, object>
    {
        private readonly Dictionary<System.Type, ITemplateTypeEntry<TCollection>> mTemplateTypeDictionary;
        private static readonly object[] sEmptyParameters = new object[] { };

        public MultiplePanelTemplatedCollectionBinding(IObservableCollection<TCollection> collection, Dictionary<System.Type, ITemplateTypeEntry<TCollection>> templateTypeDictionary) : base(collection, sEmptyParameters)
        {
            mTemplateTypeDictionary = templateTypeDictionary;
        }

        protected override IUserInterfaceBase CreateUiElement(TCollection data, object parameter)
        {
            var templateTypeEntry = LookupType(data);
            if (templateTypeEntry.Filter(data))
            {
                return templateTypeEntry.CreateCallback(data);
            }
            return null;
        }

        protected override void DisposeUiElement(TCollection data, IUserInterfaceBase ui)
        {
            var templateTypeEntry = LookupType(data);
            templateTypeEntry.DisposeCallback(ui);
        }

        /// <summary>
        /// Returns the value of the first dictionary key whose type the item is an instance of, so
        /// a key for a base type or interface also matches. When several keys match, the
        /// dictionary's enumeration order decides. No match, including a null item, throws
        /// InvalidOperationException.
        /// </summary>
        private ITemplateTypeEntry<TCollection> LookupType(TCollection data)
        {
            using (var enumerator = mTemplateTypeDictionary.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var kvp = enumerator.Current;
                    if (kvp.Key.IsInstanceOfType(data))
                    {
                        return enumerator.Current.Value;
                    }
                }
            }
            throw new System.InvalidOperationException();
        }
    }
}
