/*
 * On-screen keyboard layouts, numbered 0 to 7 in declaration order, so reordering changes them.
 */
namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Enums
{
  public enum KeyboardType
  {
    Default,
    ASCIICapable,
    NumbersAndPunctuation,
    URL,
    NumberPad,
    PhonePad,
    NamePhonePad,
    EmailAddress
  }
}
