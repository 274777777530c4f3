/*
 * Exposes ISnippet instances in a string-keyed dictionary; the property is marked XmlIgnore.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Dalvevio.Unity.Interfaces.LogicConnection.Templates
{
  public interface ITemplate
  {
    [XmlIgnore]
    Dictionary<string, ISnippet> SnippetDictionary { get; }
  }
}
