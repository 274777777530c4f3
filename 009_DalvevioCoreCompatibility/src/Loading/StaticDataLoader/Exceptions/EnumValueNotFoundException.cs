/*
 * Error for an enum child element whose text does not parse. The message reads like "Unit(12).Kind
 * value Foo is not a valid enum member for X.Kinds". A node without an "ID" child makes First
 * throw InvalidOperationException while this message is being built.
 */
using System;
using System.Linq;
using System.Xml;

namespace Dalvevio.Core.Compatibility.Loading.StaticDataLoader.Exceptions
{
    [Serializable]
    public class EnumValueNotFoundException : Exception
    {
        public EnumValueNotFoundException(XmlNode node, string subNodeName, string value, Type enumType) :
            base(String.Format("{0}({1}).{2} value {3} is not a valid enum member for {4}",
                               node.Name,
                               System.Linq.Enumerable.First(node.ChildNodes.Cast<XmlNode>(), n => n.Name == "ID").InnerText,
                               subNodeName,
                               value,
                               enumType.FullName))
        {
        }
    }
}
