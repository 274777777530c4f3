/*
 * Assembles a FactionPresentationData in steps: the constructor creates one instance carrying the
 * id, and each With method writes one property and returns the builder so calls can chain.
 */
#region Using

using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

#endregion

namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld
{
  public class FactionPresentationDataBuilder
  {
    /// <summary>
    /// Created once per builder, so every With call and Build work on this single object.
    /// </summary>
    private readonly FactionPresentationData mResult;

    public FactionPresentationDataBuilder(ulong id)
    {
      mResult = new FactionPresentationData() { Id = id };
    }

    /// <summary>
    /// Returns the live instance, not a copy, so a With call made after Build still changes the
    /// object already returned, and repeated Build calls return the same object.
    /// </summary>
    public FactionPresentationData Build()
    {
      return mResult;
    }

    public FactionPresentationDataBuilder WithInternalName(string internalName)
    {
      mResult.InternalName = internalName;
      return this;
    }

    public FactionPresentationDataBuilder WithIcon(string icon)
    {
      mResult.Icon = icon;
      return this;
    }

    public FactionPresentationDataBuilder WithName(string name)
    {
      mResult.Name = name;
      return this;
    }

    public FactionPresentationDataBuilder WithLongDescription(string longDescription)
    {
      mResult.LongDescription = longDescription;
      return this;
    }

    public FactionPresentationDataBuilder WithFactionColor(Color factionColor)
    {
      mResult.FactionColor = factionColor;
      return this;
    }
  }
}
