/*
 * Static table pairing the two input modes, mouse and controller, with localization keys for their
 * labels; array index matches each enum value (Mouse 0, Controller 1).
 */
using System;

namespace RENSAREN.Client.Settings
{
    [Serializable]
    public class ControllerEnabledDefinition
    {
	    [Serializable]
	    public class Entry
	    {
		    public DefinitionType Type;
		    public string Loca;
	    }

	    public enum DefinitionType
	    {
		    Mouse,
		    Controller
	    }
	    
	    public static Entry[] Entries = new Entry[] 
	    {
		    new Entry
		    {
			    Type = DefinitionType.Mouse, 
			    Loca = "Settings.Definitions.Mouse",
		    }, 
		    new Entry
		    {
			    Type = DefinitionType.Controller, 
			    Loca = "Settings.Definitions.Controller"
		    }
	    };
    }
}
