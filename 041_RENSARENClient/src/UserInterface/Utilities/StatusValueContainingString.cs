/*
 * Keeps a message template and returns it colored for display. The first SetMessage uses the
 * initial color and later ones use the change color, and every status value fill-in starts again
 * from the last template.
 */
using System.Globalization;
using RENSAREN.Core.Compatibility;

namespace RENSAREN.Client.UserInterface.Utilities
{
  public class StatusValueContainingString
  {
    private readonly string mChangeColor;
    private readonly string mInitialColor;
    private bool mFirstSet;
    private string mMessage;
    private string mOriginalMessage;

    public StatusValueContainingString(string initialColor, string changeColor)
    {
      mFirstSet = true;
      mInitialColor = initialColor;
      mChangeColor = changeColor;
    }

    public string SetMessage(string message)
    {
      mOriginalMessage = message;
      mMessage = mFirstSet
        ? message.SetNGUIColor(mInitialColor)
        : message.SetNGUIColor(mChangeColor);
      mFirstSet = false;

      return mMessage;
    }

    public string UpdateMessageWithStatusValue(int statusValueId, float value)
    {
      // E.g. template "Heals [3] HP" with id 3 and value 2.5 gives "Heals 2.5 HP" in the change
      // color; invariant culture keeps the dot. With no template or no matching token, the last
      // result is returned, which is null before any SetMessage.
      if (mOriginalMessage != null && mOriginalMessage.Contains($"[{statusValueId}]"))
        mMessage =
          mOriginalMessage.Replace($"[{statusValueId}]", value.ToString(CultureInfo.InvariantCulture))
            .SetNGUIColor(mChangeColor);
      return mMessage;
    }
  }
}
