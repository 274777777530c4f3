/*
 * Merges the values of one XML document into a copy of another and records what changed. Replace
 * clears all per-call state, then ParseElementValues indexes the values document: leaf text,
 * attributes and whole lists, each under a key made of ancestor names joined by underscores.
 * ReplaceElementValues then walks the origin copy and overwrites every entry whose key matches.
 * The result is loaded into a new XmlDocument, and Replacements lists the key and new value of
 * each recorded change from the last call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Dalvevio.Core.Compatibility.AoT;

namespace RENSAREN.Client.Interfaces.Configuration
{
    public class XmlDocumentResolver : IXmlDocumentResolver
    {
        /// <summary>
        /// All keys come from GetHierarchyName and are filled only from the values document, e.g.
        /// "cfg_net_port" for &lt;cfg&gt;&lt;net&gt;&lt;port/&gt;&lt;/net&gt;&lt;/cfg&gt;.
        /// </summary>
        private readonly Dictionary<string, string> mValuesDictionary = new Dictionary<string, string>();
        private readonly Dictionary<string, IEnumerable<XAttribute>> mAttributesDictionary = new Dictionary<string, IEnumerable<XAttribute>>();
        private readonly Dictionary<string, IEnumerable<XElement>> mChildElementsDictionary = new Dictionary<string, IEnumerable<XElement>>();
        private readonly Dictionary<string, string> mReplacements = new Dictionary<string, string>();

        private XmlDocument mOrigin;
        private XmlDocument mValues;

        public IEnumerable<KeyValuePair<string, string>> Replacements
        {
            get { return mReplacements; }
        }

        /// <summary>
        /// Clearing first keeps Replacements limited to this call; otherwise Add would throw on
        /// keys left from a previous call.
        /// </summary>
        public XmlDocument Replace(XmlDocument origin, XmlDocument values)
        {
            mOrigin = origin;
            mValues = values;
            mValuesDictionary.Clear();
            mAttributesDictionary.Clear();
            mChildElementsDictionary.Clear();
            mReplacements.Clear();

            return ReplaceDocumentWithValues();
        }

        private XmlDocument ReplaceDocumentWithValues()
        {
            // Both inputs are re-parsed from OuterXml, so edits happen on copies and the given
            // documents stay unchanged.
            var origin = XElement.Parse(mOrigin.OuterXml);
            var values = XElement.Parse(mValues.OuterXml);
            ParseElementValues(values);

            ReplaceElementValues(origin);

            var reader = origin.CreateReader();
            // MoveToContent positions the reader on the root element so ReadOuterXml returns the
            // whole tree.
            reader.MoveToContent();
            var resultDocument = new XmlDocument();
            var resultValue = reader.ReadOuterXml();
            resultDocument.LoadXml(resultValue);

            return resultDocument;
        }

        private void ReplaceElementValues(XElement xElement)
        {
            var hierarchyName = GetHierarchyName(xElement);
            // A child that has elements gets its attributes set in the parent's loop and again
            // here in the recursive call; the second pass finds equal values, so no duplicate key
            // is added.
            if (xElement.HasAttributes && mAttributesDictionary.ContainsKey(hierarchyName))
                ReplaceElementAttributes(xElement, mAttributesDictionary[hierarchyName]);

            foreach (var child in xElement.Elements())
            {
                var childHierarchyName = GetHierarchyName(child);
                // Replaced only when the origin element also has two or more children all sharing
                // one name; an origin list with zero or one item is walked as ordinary elements.
                if (IsContainingList(child) && mChildElementsDictionary.ContainsKey(childHierarchyName))
                    ReplaceList(child, childHierarchyName);
                if (child.HasAttributes && mAttributesDictionary.ContainsKey(childHierarchyName))
                    ReplaceElementAttributes(child, mAttributesDictionary[childHierarchyName]);
                if (child.HasElements)
                    ReplaceElementValues(child);
                else if (mValuesDictionary.ContainsKey(childHierarchyName))
                {
                    // Example: values port 81 and origin port 80 under cfg_net set the text to
                    // "81" and record ("cfg_net_port", "81"); equal text is written but not
                    // recorded.
                    var newValue = mValuesDictionary[childHierarchyName];
                    var oldValue = child.Value;
                    child.Value = newValue;

                    if (oldValue != newValue)
                        mReplacements.Add(childHierarchyName, newValue);
                }
            }
        }

        private void ReplaceList(XElement child, string key)
        {

            var newValues = mChildElementsDictionary[key];
            child.ReplaceNodes(newValues);

            var name = GetHierarchyName(child);
            // Always recorded, even when the new children equal the old ones, as each element's
            // XML joined with ";".
            mReplacements.Add(name, string.Join(";", newValues.Select(e => e.ToString()).ToArray()));
        }

        private void ReplaceElementAttributes(XElement element, IEnumerable<XAttribute> replacements)
        {
            // Only attributes present on both sides are updated; attributes that exist only in the
            // values document are not added.
            var actualAttributes = element.Attributes().ToDictionary(a => a.Name, new AotCompatibleComparer<XName>());
            var newAttributes = replacements.ToDictionary(a => a.Name, new AotCompatibleComparer<XName>());

            foreach (var newAttribute in newAttributes)
            {
                XAttribute actualAttribute;
                if (actualAttributes.TryGetValue(newAttribute.Key, out actualAttribute))
                {
                    var oldValue = actualAttribute.Value;
                    actualAttribute.SetValue(newAttribute.Value.Value);
                    if (oldValue != actualAttribute.Value)
                    {
                        // Attribute keys look like "cfg_net[timeout]".
                        var key = string.Format("{0}[{1}]", GetHierarchyName(element), newAttribute.Key.LocalName);
                        mReplacements.Add(key, newAttribute.Value.Value);
                    }
                }
            }
        }

        /// <summary>
        /// True only for two or more child elements that all share the first child's name:
        /// &lt;l&gt;&lt;i/&gt;&lt;i/&gt;&lt;/l&gt; is a list, &lt;l&gt;&lt;i/&gt;&lt;/l&gt; and
        /// &lt;x&gt;&lt;a/&gt;&lt;b/&gt;&lt;/x&gt; are not.
        /// </summary>
        private static bool IsContainingList(XElement child)
        {
            var children = child.Elements();
            var childList = children as IList<XElement> ?? children.ToList();
            var childCount = childList.Count();
            if (childCount > 1)
            {
                var firstChildElement = childList.First();
                if (childList.Count(c => c.Name == firstChildElement.Name) == childCount)
                    return true;
            }
            return false;
        }

        private void ParseElementValues(XElement xElement)
        {
            var hierarchyName = GetHierarchyName(xElement);
            if (xElement.HasAttributes)
                mAttributesDictionary[hierarchyName] = xElement.Attributes();

            foreach (var child in xElement.Elements())
            {
                var childHierarchyName = GetHierarchyName(child);
                if (child.HasAttributes)
                    mAttributesDictionary.Add(childHierarchyName, child.Attributes());

                // The list check comes first so list items are kept whole rather than flattened
                // into leaf keys.
                if (IsContainingList(child))
                    mChildElementsDictionary.Add(childHierarchyName, child.Elements());
                else if (child.HasElements)
                    ParseElementValues(child);
                else
                    mValuesDictionary.Add(childHierarchyName, child.Value);

            }
        }

        /// <summary>
        /// Recurses to the root and prefixes each ancestor's name: c in
        /// &lt;a&gt;&lt;b&gt;&lt;c/&gt;&lt;/b&gt;&lt;/a&gt; gives "a_b_c".
        /// </summary>
        private static string GetHierarchyName(XElement xElement)
        {
            var result = xElement.Name.ToString();
            if (xElement.Parent != null)
            {
                var parentName = GetHierarchyName(xElement.Parent);
                result = string.Format("{0}_{1}", parentName, result);
            }

            return result;
        }

        private class XAttributeNameEqualityComparer : IEqualityComparer<XAttribute>
        {
            public bool Equals(XAttribute x, XAttribute y)
            {
                return x.Name == y.Name;
            }

            public int GetHashCode(XAttribute obj)
            {
                return obj.Name.GetHashCode();
            }
        }
    }
}
