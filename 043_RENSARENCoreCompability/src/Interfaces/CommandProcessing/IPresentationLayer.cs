/*
 * Takes feedback as a string with params arguments, in the shape of a format call.
 */
namespace RENSAREN.Core.Compability.Interfaces.CommandProcessing
{
    public interface IPresentationLayer
    {
        void PresentStringFeedback(string feedback, params object[] arg);
    }
}
