/*
 * Presents command feedback by sending it as an info message to the default logger, passing the
 * format arguments through.
 */
namespace RENSAREN.Core.Compatibility.CommandProcessing
{
  public class LoggingPresentationLayer : IPresentationLayer
  {
    public void PresentStringFeedback(string feedback, params object[] arg)
    {
      Logging.Logger.Default.Info(feedback, arg);
    }
  }
}
