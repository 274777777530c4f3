/*
 * Bundles the four settings categories into one Unity asset, each created with its category
 * localisation key. SettingsSystem loads per-platform copies of it as defaults and serialises its
 * live instance to JSON.
 */
using UnityEngine;

namespace RENSAREN.Client.Settings
{
  [CreateAssetMenu(menuName = "JAN/SettingsScriptableObject")]
  public class SettingsScriptableObject : ScriptableObject
  {
    [Header("Audio")]
    public AudioSettings AudioSettings = new AudioSettings("Settings.Audio.SettingsName");

    [Header("Gameplay")]
    public GameplaySettings GameplaySettings = new GameplaySettings("Settings.Gameplay.SettingsName");

    [Header("Graphics")]
    public GraphicsSettings GraphicsSettings = new GraphicsSettings("Settings.Graphics.SettingsName");

    [Header("Video")]
    public VideoSettings VideoSettings = new VideoSettings("Settings.Video.SettingsName");
  }
}
