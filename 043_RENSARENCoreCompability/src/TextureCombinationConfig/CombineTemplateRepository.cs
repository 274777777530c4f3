/*
 * Loads CombineTemplate children of an XML root into a dictionary keyed by template name, creating
 * a fresh T for each one. Templates can be looked up by name or by id, or enumerated.
 */
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compability.Interfaces.TextureCombinationConfig;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.Linq;

namespace RENSAREN.Core.Compability.TextureCombinationConfig
{
	public class CombineTemplateRepository<T> : ICombineTemplateRepository where T : ICombineTemplate, new()
	{
    private readonly Dictionary<string, ICombineTemplate> mTemplates = new Dictionary<string, ICombineTemplate>();

    public void LoadFromXml(TextReader reader)
    {
      // If a duplicate name is found partway through, the loop throws, and templates added before
      // it stay in the dictionary.
      XElement.Load(reader).Elements("CombineTemplate").Apply(c => AddItem(c, new T()));
    }

    private void AddItem(XElement xElement, ICombineTemplate item)
    {
      item.LoadFromXml(xElement);
      // The check runs after LoadFromXml, so the key is the loaded Name. A null Name makes the
      // dictionary throw ArgumentNullException.
      if (mTemplates.ContainsKey(item.Name))
        throw new DuplicateNameException(item.Name);
      mTemplates[item.Name] = item;
    }

    public ICombineTemplate this[string identifier]
    {
      get
      {
        // An unknown name throws KeyNotFoundException.
        return mTemplates[identifier];
      }
      internal set
      {
        // The internal setter overwrites an existing entry without the duplicate check.
        mTemplates[identifier] = value;
      }
    }

    ICombineTemplate ICombineTemplateRepository.this[int identifier]
    {
      get
      {
        // Id lookup scans the values. Ids are not checked for uniqueness on load.
        return mTemplates.Values.FirstOrDefaultAotCompatible(l => l.Id == identifier);
      }
    }

    public IEnumerator<ICombineTemplate> GetEnumerator()
    {
      return mTemplates.Values.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
  }
}
