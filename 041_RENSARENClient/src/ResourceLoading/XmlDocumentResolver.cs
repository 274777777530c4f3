/*
 * Overlays values from one XML document onto another. The values document is walked first to index
 * its leaf texts, attributes and lists by a path built from element names, then a parsed copy of
 * the origin is walked and every match is written over it. Because paths start at the root name,
 * both documents must share that name. Replace resets the indexes on each call and returns a new
 * document, and Replacements then lists each changed leaf or attribute and every swapped list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Dalvevio.Core.Compatibility.AoT;

namespace RENSAREN.Client.ResourceLoading
{
    public class XmlDocumentResolver
    {
        private readonly Dictionary<string, IEnumerable<XAttribute>> mAttributesDictionary = new Dictionary<string, IEnumerable<XAttribute>>();
        private readonly Dictionary<string, IEnumerable<XElement>> mChildElementsDictionary = new Dictionary<string, IEnumerable<XElement>>();
        private readonly Dictionary<string, string> mReplacements = new Dictionary<string, string>();
        private readonly Dictionary<string, string> mValuesDictionary = new Dictionary<string, string>();
        private XmlDocument mOrigin;
        private XmlDocument mValues;

        public IEnumerable<KeyValuePair<string, string>> Replacements
        {
            get { return mReplacements; }
        }

        public XmlDocument Replace(XmlDocument origin, XmlDocument values)
        {
            mOrigin = origin;
            mValues = values;

            // The indexes are cleared on each call, since Add on a key left over from an earlier
            // document would throw.
            mValuesDictionary.Clear();
            mAttributesDictionary.Clear();
            mChildElementsDictionary.Clear();

            mReplacements.Clear();

            return ReplaceDocumentWithValues();
        }

        private XmlDocument ReplaceDocumentWithValues()
        {
            XElement originElement = XElement.Parse(mOrigin.OuterXml);
            XElement valuesElement = XElement.Parse(mValues.OuterXml);

            // The values tree must be indexed first because every lookup during the origin walk
            // reads these dictionaries.
            ParseElementValues(valuesElement);
            ReplaceElementValues(originElement);

            XmlReader xmlReader = originElement.CreateReader();
            // Moves the new reader from its start state onto the root element so that ReadOuterXml
            // returns the whole tree.
            xmlReader.MoveToContent();

            var xmlDocument = new XmlDocument();
            string outerXml = xmlReader.ReadOuterXml();
            xmlDocument.LoadXml(outerXml);

            return xmlDocument;
        }

        private void ReplaceElementValues(XElement xElement)
        {
            string key = GetHierarchyName(xElement);

            if (xElement.HasAttributes && mAttributesDictionary.ContainsKey(key))
            {
                ReplaceElementAttributes(xElement, mAttributesDictionary[key]);
            }

            foreach (XElement child in xElement.Elements())
            {
                string childKey = GetHierarchyName(child);

                // A list in the origin is swapped whole for the values entry at the same path,
                // even one with a single item: origin Levels with Level a and Level b, against
                // values Levels with only Level c, leaves just Level c.
                if (IsContainingList(child) && mChildElementsDictionary.ContainsKey(childKey))
                {
                    ReplaceList(child, childKey);
                }

                if (child.HasAttributes && mAttributesDictionary.ContainsKey(childKey))
                {
                    ReplaceElementAttributes(child, mAttributesDictionary[childKey]);
                }

                if (child.HasElements)
                {
                    ReplaceElementValues(child);
                }
                else if (mValuesDictionary.ContainsKey(childKey))
                {
                    string value = mValuesDictionary[childKey];
                    string originalValue = child.Value;

                    child.Value = value;

                    if (originalValue != value)
                    {
                        mReplacements.Add(childKey, value);
                    }
                }
            }
        }

        private void ReplaceList(XElement child, string key)
        {
            IEnumerable<XElement> replacements = mChildElementsDictionary[key];
            child.ReplaceNodes(replacements);

            string hierarchyName = GetHierarchyName(child);
            // A list is recorded on every swap, changed or not, as its items' XML joined by
            // semicolons; the added items are copies, so the values tree is still intact when it
            // is read here.
            mReplacements.Add(hierarchyName, string.Join(";", replacements.Select(e => e.ToString()).ToArray()));
        }

        private void ReplaceElementAttributes(XElement element, IEnumerable<XAttribute> replacements)
        {
            var originalAttributes =
                element.Attributes().ToDictionary(a => a.Name, new AotCompatibleComparer<XName>());

            var replacementAttributes = replacements.ToDictionary(a => a.Name, new AotCompatibleComparer<XName>());

            foreach (KeyValuePair<XName, XAttribute> replacementAttribute in replacementAttributes)
            {
                XAttribute originalAttribute;
                // Only attributes the origin already has are updated; an attribute that exists
                // only in the values document is not added.
                if (originalAttributes.TryGetValue(replacementAttribute.Key, out originalAttribute))
                {
                    string originalValue = originalAttribute.Value;

                    originalAttribute.SetValue(replacementAttribute.Value.Value);

                    // This check also stops the second pass over a child's attributes from adding
                    // the same key again, which Add would reject; for attribute color on Ui under
                    // Config, the key is Config_Ui[color].
                    if (originalValue != originalAttribute.Value)
                    {
                        string hierarchyName = string.Format("{0}[{1}]", GetHierarchyName(element),
                            replacementAttribute.Key.LocalName);

                        mReplacements.Add(hierarchyName, replacementAttribute.Value.Value);
                    }
                }
            }
        }

        private static bool IsContainingList(XElement child)
        {
            IList<XElement> elements = child.Elements() as IList<XElement> ?? child.Elements().ToList();

            // True only for two or more child elements that all share one name: B,B is a list,
            // while a single B or B,C is not.
            int elementCount = elements.Count();
            if (elementCount > 1)
            {
                XElement firstChildElement = elements.First();
                if (elements.Count(c => c.Name == firstChildElement.Name) == elementCount)
                {
                    return true;
                }
            }
            return false;
        }

        private void ParseElementValues(XElement xElement)
        {
            string key = GetHierarchyName(xElement);

            if (xElement.HasAttributes)
            {
                // The indexer is used because a child's attributes, already stored by its parent's
                // loop, are stored here again when it is recursed into.
                mAttributesDictionary[key] = xElement.Attributes();
            }

            foreach (XElement child in xElement.Elements())
            {
                string childKey = GetHierarchyName(child);

                if (child.HasAttributes)
                {
                    mAttributesDictionary[childKey] = child.Attributes();
                }

                if (IsContainingList(child))
                {
                    // List items are kept whole and not recursed into, so values inside them take
                    // effect only by swapping the list.
                    mChildElementsDictionary.Add(childKey, child.Elements());
                }
                else if (child.HasElements)
                {
                    // A single child may be a list shortened to one item; keep it so that an origin
                    // list at the same path is swapped for it.
                    if (child.Elements().Count() == 1)
                    {
                        mChildElementsDictionary[childKey] = child.Elements();
                    }
                    ParseElementValues(child);
                }
                else
                {
                    // Add throws if two leaves share a path outside a list, as with two B siblings
                    // next to a C.
                    mValuesDictionary.Add(childKey, child.Value);
                }
            }
        }

        private static string GetHierarchyName(XElement xElement)
        {
            // Paths join names from the root down with underscores, so Height inside Ui inside
            // Config becomes Config_Ui_Height; a name with a namespace appears in its braced form.
            string hierarchyName = xElement.Name.ToString();

            if (xElement.Parent != null)
            {
                string parentName = GetHierarchyName(xElement.Parent);
                hierarchyName = string.Format("{0}_{1}", parentName, hierarchyName);
            }

            return hierarchyName;
        }
    }
}
