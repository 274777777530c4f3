/*
 * Holds how one hard currency package of the store is drawn (icon, price and bonus strings, label
 * and button colors) and which service package it belongs to. GetSubclassMembers yields each
 * property as a serializable member under its own name, for the base presentation class.
 */
#region Using

using System.Collections.Generic;
using JsonFx.Json;

#endregion

namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld
{
  /// <summary>
  /// How a hard currency package of the store is shown; ServicePackageId links it to the store's
  /// product.
  /// </summary>
  public class HardCurrencyPackagePresentationData : APresentationData, IHardCurrencyPackagePresentationData
  {
    #region Properties

    public string Icon { get; set; }

    /// <summary>
    /// This is a second id, kept apart from Id. StaticPresentationData looks packages up by Id, not
    /// by this one.
    /// </summary>
    public ulong ServicePackageId { get; set; }

    /// <summary>
    /// The price is held as ready-made display text, not as a number, so nothing here computes or
    /// formats it.
    /// </summary>
    public string PriceDisplayString { get; set; }

    public string BonusValueString { get; set; }

    public Color LabelColor { get; set; }

    public Color ButtonColor { get; set; }

    protected override IEnumerable<KeyValuePair<string, SerializableMember>> GetSubclassMembers()
    {
      yield return new KeyValuePair<string, SerializableMember>("Icon", new SerializableMember(this, "Icon"));
      yield return new KeyValuePair<string, SerializableMember>("ServicePackageId", new SerializableMember(this, "ServicePackageId"));
      yield return new KeyValuePair<string, SerializableMember>("PriceDisplayString", new SerializableMember(this, "PriceDisplayString"));
      yield return new KeyValuePair<string, SerializableMember>("BonusValueString", new SerializableMember(this, "BonusValueString"));
      yield return new KeyValuePair<string, SerializableMember>("LabelColor", new SerializableMember(this, "LabelColor"));
      yield return new KeyValuePair<string, SerializableMember>("ButtonColor", new SerializableMember(this, "ButtonColor"));
    }

    #endregion
  }
}
