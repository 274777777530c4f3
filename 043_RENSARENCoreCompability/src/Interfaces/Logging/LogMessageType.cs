// The log message of this namespace is the one of RENSAREN.Core.Compatibility.Logging; a namespace
// cannot forward a struct, so its name is given to every file of the assembly here (see
// Interfaces/Math/MathTypes.cs). A full name has to use RENSAREN.Core.Compatibility.Logging.
global using LogMessage = RENSAREN.Core.Compatibility.Logging.LogMessage;
