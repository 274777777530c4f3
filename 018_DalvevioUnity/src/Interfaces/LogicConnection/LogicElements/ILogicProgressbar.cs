/*
 * Progress bar with a float value, a step count, and background and foreground strings, each with
 * its own color.
 */
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  public interface ILogicProgressbar : ILogicElement
  {
    float Value { get; set; }
    int NumberOfSteps { get; set; }
    string Background { get; set; }
    string Foreground { get; set; }
    Color BackgroundColor { get; set; }
    Color ForegroundColor { get; set; }
  }
}
