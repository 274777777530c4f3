/*
 * Receives feedback text, such as usage and command lists, plus optional arguments.
 */
namespace RENSAREN.Core.Compatibility.CommandProcessing
{
    public interface IPresentationLayer
    {
        void PresentStringFeedback(string feedback, params object[] arg);
    }
}
