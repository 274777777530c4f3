using System;
using System.Diagnostics;
using System.Text;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.Profiling
{
  /// <summary>
  /// Will start timing as soon as it is constructed and return the result on Dispose (print it) Use it in a using statement
  /// or call Dispose explicitly.
  /// </summary>
  public class ProfilingScope : IDisposable
  {
    private readonly string mName;
    private readonly Stopwatch mStopwatch;
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="name">Name of this profiling scope. Used as text when reporting the result.</param>
    public ProfilingScope(string name)
    {
      mName = name;
      // Timing starts in the constructor, so the measured span runs from construction until
      // Dispose.
      mStopwatch = new Stopwatch();
      mStopwatch.Start();
    }
    /// <summary>
    /// Dispose the scope. Will report the result.
    /// </summary>
    public void Dispose()
    {
      // Dispose is not guarded, so a second call stops the already stopped watch and logs the same
      // elapsed time again.
      mStopwatch.Stop();
      var text = new StringBuilder();
      text.Append(string.Format("{0} finished in {1}: ", mName, mStopwatch.Elapsed));
      Logger.Default.Info(text.ToString());
    }
  }
}
