/*
 * Holds a template that has an id, a name and an ordered list of combine layers, and reads and
 * writes it as a CombineTemplate XML element. LoadFromXml replaces the layers with one fresh T for
 * each CombineLayer child, loaded in document order. Save writes the same shape back. Layers can
 * be looked up by id or enumerated in order.
 */
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compability.Interfaces.TextureCombinationConfig;
using RENSAREN.Core.Compability.Utilities;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using InvalidStaticDataException = RENSAREN.Core.Compatibility.TextureCombinationConfig.InvalidStaticDataException;

namespace RENSAREN.Core.Compability.TextureCombinationConfig
{
	public class CombineTemplate<T> : ICombineTemplate where T : ICombineLayer, new()
	{
    public int Id
    { get; set; }

    public string Name
    {
      get;
      set;
    }

    private List<ICombineLayer> Layers
    {
      get;
      set;
    }
    
    public ICombineLayer this[int id]
    {
      get
      {
        // Returns the first layer with a matching Id, or null if none matches. Ids are not checked
        // for uniqueness.
        return Layers.Find(l => l.Id == id);
      }
    }

    public CombineTemplate()
    {
      Layers = new List<ICombineLayer>();
    }

    public void LoadFromXml(XElement element)
    {
      // The element name is checked before Clear, so a rejected element leaves the current layers
      // and attributes as they were.
      if (element.Name != XName.Get("CombineTemplate"))
        throw new InvalidStaticDataException("Not a valid UV Template");
      // Clearing first makes a reload replace the layers instead of appending to them.
      Layers.Clear();
      Id = element.GetIntAttribute("id");
      Name = element.GetAttributeValue("name");

      element.Elements("CombineLayer").Apply(r => AddLayer(r, new T()));

    }

    private void AddLayer(XElement element, ICombineLayer layer)
    {
      layer.LoadFromXml(element);
      AddLayer(layer);
    }

    public void AddLayer(ICombineLayer layer)
    {
      Layers.Add(layer);
    }

    public XElement Save()
    {
      var result = new XElement("CombineTemplate");
      // SetAttributeValue removes or omits the attribute when the value is null, so a null Name
      // writes no name attribute.
      result.SetAttributeValue("name", Name);
      result.SetAttributeValue("id", Id);

      Layers.Apply(r => result.Add(r.Save()));

      return result;
    }

    public IEnumerator<ICombineLayer> GetEnumerator()
    {
      return Layers.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
  }
}
