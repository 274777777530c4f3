/*
 * Stateless; the static readonly Instance is one reusable tutorial skip request.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    public class SkipTutorialMessage
    {
        public static readonly SkipTutorialMessage Instance = new SkipTutorialMessage();
    }
}
