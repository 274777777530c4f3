/*
 * Single entry point for refreshing values tied to gameplay properties.
 */
namespace RENSAREN.Client.Mission.State
{
    public interface IGameplayPropertiesRelatedValueUpdater
    {
        void UpdateGameplayPropertiesRelatedValues();
    }
}
