// The vector types of this namespace are the ones of RENSAREN.Core.Compatibility.Math; a namespace
// cannot forward a struct, so their names are given to every file of the assembly here. A file that
// imports this namespace (or both) finds them by their plain names; a full name has to use
// RENSAREN.Core.Compatibility.Math, and no file may declare another alias of these names.
global using IntVector2D = RENSAREN.Core.Compatibility.Math.IntVector2D;
global using Vector2D = RENSAREN.Core.Compatibility.Math.Vector2D;
global using SerializeableIntVector2D = RENSAREN.Core.Compatibility.Math.SerializeableIntVector2D;
