/*
 * Builds a multi-line context string of "key: value" entries and skips any pair whose value is
 * null or empty.
 */
using System;
using System.Text;

namespace RENSAREN.Core.Compatibility.Logging
{
  public class LogContextBuilder
  {
    private readonly StringBuilder mStringBuilder = new StringBuilder();

    public void Append(string key, string value)
    {
      if (string.IsNullOrEmpty(value))
        return;
      // A newline goes only between entries: Append("Unit","7") then Append("Map","3") gives
      // "Unit: 7" and "Map: 3" on two lines with no trailing newline.
      if (this.mStringBuilder.Length > 0)
        this.mStringBuilder.Append(Environment.NewLine);
      this.mStringBuilder.AppendFormat("{0}: {1}", key, value);
    }

    public override string ToString()
    {
      return this.mStringBuilder.ToString();
    }
  }
}
