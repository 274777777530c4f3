/*
 * Plays a random one of three login commentator sounds, but only when the main menu is entered
 * after a login. In both cases the step finishes at once.
 */
using System;
using Dalvevio.Unity.Audio;
using RENSAREN.Client.Interfaces.Transitioning;

namespace RENSAREN.Client.Transitioning.MainMenu
{
    public class LoginCommentatorStep : ANonLoadingTransitioningStep<EnterMainMenuTransitionContext>
    {
        public override void Execute(EnterMainMenuTransitionContext context, Action finished)
        {
            // AfterLogin comes from the context; any other entry into the main menu skips the
            // sound.
            if (!context.AfterLogin)
            {
                finished.Invoke();
                return;
            }
            // Speaking the line does not delay finishing, since finished is called straight after.
            MetaCommentatorFactory.Instance.SpeakRandom("Sound/Commentator/Commentator_Login0_0000",
                                                     "Sound/Commentator/Commentator_Login1_0000",
                                                     "Sound/Commentator/Commentator_Login2_0000");
            finished.Invoke();
        }
    }
}
