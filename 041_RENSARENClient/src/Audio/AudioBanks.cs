/*
 * Holds seven string constants naming audio banks, each equal to its field name.
 */
namespace RENSAREN.Client.Audio
{
	public class AudioBanks
	{
		public const string
			Weapon = "Weapon",
			Foley = "Foley",
			ExternalVoiceovers = "ExternalVoiceovers",
			Music = "Music",
			Cutscenes = "Cutscenes",
			UI = "UI",
			MainTheme = "MainTheme"
			;
	}
}
