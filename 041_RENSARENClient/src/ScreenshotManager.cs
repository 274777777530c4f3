/*
 * Takes screenshots when an input action fires. The constructor registers TakeScreenshot with the
 * input manager. Each trigger builds a path under the user's Pictures folder, makes sure that
 * folder exists, and has the application wrapper write a PNG at the SamplingMultiplier scale.
 * Dispose releases the input registration, so no capture fires after it.
 */
using System;
using System.IO;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Wrapper;
using RENSAREN.Client.UserInterface;
using RENSAREN.Core.Compatibility.Time;

namespace RENSAREN.Client
{
    public class ScreenshotManager : IScreenshotManager
    {
        private const string GAME_NAME = "Jagged Alliance Rage";
        private const int SCREENSHOT_ACTION_ID = 346;
        private readonly IApplicationWrapper mApplicationWrapper;
        private readonly IOverGuiCheck mOverGuiCheck;

        /// <summary>
        /// Handle returned by inputManager.Register; disposing it removes the screenshot binding,
        /// and it is set to null so a second Dispose does nothing.
        /// </summary>
        private IDisposable mInputHandle;

        /// <summary>
        /// Passed unchanged to CaptureScreenshot on each capture; defaults to 1.
        /// </summary>
        public int SamplingMultiplier { get; set; } = 1;

        public ScreenshotManager(
            IInputManager inputManager, 
            IApplicationWrapper applicationWrapper,
            IOverGuiCheck overGuiCheck)
        {
            mApplicationWrapper = applicationWrapper;
            mOverGuiCheck = overGuiCheck;

            mInputHandle = inputManager.Register(
                new[] { new InputActionDelegate(SCREENSHOT_ACTION_ID, TakeScreenshot) });
        }

        public void Dispose()
        {
            if (mInputHandle != null)
            {
                mInputHandle.Dispose();
                mInputHandle = null;
            }
        }

        private void TakeScreenshot(IInputEventArgs inputEventArgs)
        {
            // Skips the capture while a text input field has focus, so pressing the bound key
            // while typing takes no screenshot.
            if(mOverGuiCheck.HasInputFieldFocus())
                return;
            
            string screenshotDirectory = GetScreenshotDirectory();
            string filename = GetScreenshotFilename();
            string screenshotPath = Path.Combine(screenshotDirectory, filename);

            mApplicationWrapper.EnsureDirectoryExists(screenshotDirectory);
            mApplicationWrapper.CaptureScreenshot(screenshotPath, SamplingMultiplier);

            Logger.Default.Info("ScreenshotManager.TakeScreenshot(): screenshot saved as {0}",filename);
        }

        private string GetScreenshotDirectory()
        {
            string myPicturesDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            return Path.Combine(myPicturesDirectory, GAME_NAME);
        }

        private static string GetScreenshotFilename()
        {
            DateTime now = ATimeProvider.Current.Now;
            // The name is the game-name constant, an underscore, the current time as
            // year-day-month_hour-minute-second, and .png; the time comes from ATimeProvider
            // rather than the system clock.
            return GAME_NAME + "_" + now.ToString("yyyy-d-M_HH-mm-ss") + ".png";
        }
    }
}
