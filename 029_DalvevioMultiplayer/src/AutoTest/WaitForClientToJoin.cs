/*
 * Declares an empty internal class with no fields or methods.
 */
using Dalvevio.Platform;
using RENSAREN.Core.Compatibility.Time;

namespace Dalvevio.Multiplayer.AutoTest
{
  internal class WaitForClientToJoin
  {
  }
}
