/*
 * Config data that reports the path it belongs to.
 */
namespace RENSAREN.UnityCommons.Utilities
{
    public interface IObserveableConfigData
    {
        string ConfigPath { get; }
    }
}
