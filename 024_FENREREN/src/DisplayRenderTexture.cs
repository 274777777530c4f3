/*
 * Draws a background image and a render texture into one screen rectangle that is sized to the
 * render texture and centred. Both are loaded from Resources on every GUI pass. The background is
 * drawn first, so the render texture sits on top of it.
 */
using UnityEngine;

/// <summary>
/// Simple function to display background image and character on top
/// </summary>
[ExecuteInEditMode]
public class DisplayRenderTexture : MonoBehaviour
{
    public string BackgroundTexturePath = "GUI/Textures/Factions/faction_character_bg_ess_01";
    public string RenderTexturePath = "GUI/Textures/General/ContentRenderTexture";

    void OnGUI()
    {
        Texture backgroundTexture = Resources.Load(BackgroundTexturePath) as Texture;
        Texture renderTexture = Resources.Load(RenderTexturePath) as Texture;
        // Centring example: a 1920-wide screen and a 512-wide texture give 960 - 256 = 704.
        int width = Screen.width / 2 - renderTexture.width / 2;
        int height = Screen.height / 2 - renderTexture.height / 2;
        int textureWidth = renderTexture.width;
        int textureHeight = renderTexture.height;
        Rect r = new Rect(width, height, textureWidth, textureHeight);
        GUI.DrawTexture(r, backgroundTexture);
        GUI.DrawTexture(r, renderTexture);
    }
}
