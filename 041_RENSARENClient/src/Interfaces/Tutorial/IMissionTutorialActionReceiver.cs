/*
 * Sets named integer parameters on a character's animation state or on the intro.
 */
namespace RENSAREN.Client.Interfaces.Tutorial
{
    public interface IMissionTutorialActionReceiver
    {
        void SetAnimationStateInt(ulong characterTemplateId, string parameter, int value);

        void SetIntroStateInt(string parameter, int value);
    }
}
