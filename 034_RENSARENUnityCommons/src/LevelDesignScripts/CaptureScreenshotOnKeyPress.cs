/*
 * On each press of ScreenshotKey, renders the main camera into an off-screen render texture,
 * copies the pixels into a Texture2D and writes them as a PNG named Prefix, the current Time.time,
 * then Suffix. The bytes are always PNG whatever Suffix says.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class CaptureScreenshotOnKeyPress : MonoBehaviour
    {
        public string Path = "";
        public string Prefix = "Screenshot_";
        public KeyCode ScreenshotKey = KeyCode.Space;
        public string Suffix = ".png";

        void Update()
        {
            if (UnityEngine.Input.GetKeyDown(ScreenshotKey))
            {
                // Directory and name are joined with no separator, so Path must end with one, e.g.
                // a Path ending in a backslash, with the default Prefix at time 12.5, gives
                // "Screenshot_12.5.png" in that folder; an empty Path falls back to the drive
                // root.
                string path = string.IsNullOrEmpty(Path) ? "C:\\" : Path;
                string fileName = string.Concat(Prefix, Time.time, Suffix);
                SaveScreenshotToFile(path + fileName);
            }
        }

        Texture2D Screenshot()
        {
            int width = Camera.main.pixelWidth;
            int height = Camera.main.pixelHeight;

            var camera = Camera.main;
            var renderTexture = new RenderTexture(width, height, 32);
            renderTexture.name = "ScreenShotRenderTexture";
            camera.targetTexture = renderTexture;

            var scrShotTexture = new Texture2D(width, height, TextureFormat.ARGB32, false);

            // The camera draws into renderTexture here; ReadPixels reads from
            // RenderTexture.active, so that must be set before the copy, and Apply commits the
            // copied pixels.
            camera.Render();

            RenderTexture.active = renderTexture;
            scrShotTexture.ReadPixels(new Rect(0, 0, width, height), 0, 0);

            scrShotTexture.Apply();

            // Clearing both lets the camera draw to the screen again before the temporary texture
            // is destroyed.
            camera.targetTexture = null;
            RenderTexture.active = null;
            Destroy(renderTexture);

            return scrShotTexture;
        }

        Texture2D SaveScreenshotToFile(string fileName)
        {
            Texture2D scrShotTexture = Screenshot();
            byte[] bytes = scrShotTexture.EncodeToPNG();
            System.IO.File.WriteAllBytes(fileName, bytes);
            return scrShotTexture;
        }
    }
}
