/*
 * Builds multi-line text of "key: value" pairs and skips any pair whose value is null or empty.
 */
using System.Text;

namespace RENSAREN.Core.Compability.Logging
{
  public class LogContextBuilder
  {
    private readonly StringBuilder mStringBuilder = new StringBuilder();

    public void Append(string key, string value)
    {
      if (string.IsNullOrEmpty(value)) return;
      // A newline goes before each pair after the first, so the text never ends in a newline. For
      // example, two pairs give "a: 1", a newline, then "b: 2".
      if (mStringBuilder.Length > 0) mStringBuilder.Append(System.Environment.NewLine);

      mStringBuilder.AppendFormat("{0}: {1}", key, value);
    }

    public override string ToString()
    {
      return mStringBuilder.ToString();
    }
  }
}
