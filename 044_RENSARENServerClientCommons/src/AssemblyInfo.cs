using System.Resources;
using System.Reflection;
using System.Runtime.CompilerServices;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyTitle ( "" )]
[assembly: AssemblyDescription ( "" )]
[assembly: AssemblyConfiguration ( "" )]
[assembly: AssemblyCompany ( "Example Studio" )]
[assembly: AssemblyProduct ( "RENSAREN" )]
[assembly: AssemblyCopyright ( "Copyright Example Studio© 2012" )]
[assembly: AssemblyTrademark ( "" )]
[assembly: AssemblyCulture ( "" )]

// Version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision
//
// You can specify all the values or you can default the Revision and Build Numbers 
// by using the '*' as shown below:
[assembly: AssemblyVersion ( "1.0.0.0" )]
