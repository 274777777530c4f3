/*
 * Loads ItemType children of an XML root into a dictionary keyed by item type name, creating a
 * fresh T for each one. Types can be looked up by name or by id, or enumerated.
 */
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compability.Interfaces.TextureCombinationConfig;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace RENSAREN.Core.Compability.TextureCombinationConfig
{
	public class TextureItemTypeRepository<T> : ITextureItemTypeRepository
    where T : ITextureItemType, new()
	{
    private readonly Dictionary<string, ITextureItemType> mTypes = new Dictionary<string, ITextureItemType>();

    public void LoadFromXml(TextReader reader)
    {
      XElement.Load(reader).Elements("ItemType").Apply(c => AddItem(c, new T()));
    }

    private void AddItem(XElement xElement, ITextureItemType item)
    {
      item.LoadFromXml(xElement);
      // Both a repeated name and a repeated Id are rejected. Both are reported as
      // DuplicateNameException carrying the new item's name.
      if (mTypes.ContainsKey(item.Name) ||
          mTypes.Values.Any(i => i.Id == item.Id))
        throw new DuplicateNameException(item.Name);
      mTypes[item.Name] = item;
    }

    public ITextureItemType this[string identifier]
    {
      get
      {
        // An unknown name throws KeyNotFoundException.
        return mTypes[identifier];
      }
      internal set
      {
        // This setter skips both the name check and the id check.
        mTypes[identifier] = value;
      }
    }

    public ITextureItemType this[int id]
    {
      get
      {
        // Id lookup scans the values and relies on load keeping ids unique.
        return mTypes.Values.FirstOrDefaultAotCompatible(i => i.Id == id);
      }
    }

    public IEnumerator<ITextureItemType> GetEnumerator()
    {
      return mTypes.Values.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
  }
}
