/*
 * Static table pairing each anti-aliasing mode with the localization key of its display label, so
 * a settings list can show the three modes in a fixed order.
 */
using System;

namespace RENSAREN.Client.Settings
{
    [Serializable]
    public class AntiAliasingDefinition
    {
	    [Serializable]
	    public class Entry
	    {
		    public DefinitionType Type;
		    public string Loca;
	    }

	    public enum DefinitionType
	    {
		    Temporal,
		    Fast,
		    Off
	    }
	    /// <summary>
	    /// Array order is Temporal, Fast, Off, matching the enum, so an entry's index equals its
	    /// enum value (0, 1, 2).
	    /// </summary>
	    public static Entry[] Entries = new Entry[] 
	    {
		    new Entry
		    {
			    Type = DefinitionType.Temporal, 
			    Loca = "Settings.Definitions.AntiAliasingTemporal",
		    }, 
		    new Entry
		    {
			    Type = DefinitionType.Fast,
			    Loca = "Settings.Definitions.AntiAliasingFast",
		    }, 
		    new Entry
		    {
			    Type = DefinitionType.Off, 
			    Loca = "Settings.Definitions.AntiAliasingOff",
		    }
	    };
    }
}
