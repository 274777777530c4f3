/*
 * Config data that exposes the path of its config source.
 */
namespace RENSAREN.UnityCommons.Interfaces.Utilities
{
    public interface IObserveableConfigData
    {
        string ConfigPath { get; }
    }
}
