/*
 * Read-only gameplay settings; autosave is given as a SettingsEnabledDefinition.DefinitionType
 * value, not a bool.
 */
namespace RENSAREN.Client.Settings
{
	public interface IGameplaySettings
	{
		SettingsEnabledDefinition.DefinitionType EnableAutosave { get; }
	}
}
