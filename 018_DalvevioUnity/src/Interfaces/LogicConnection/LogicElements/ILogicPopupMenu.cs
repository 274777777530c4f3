/*
 * Declares the same members as ILogicPopupList, except that placement is named MenuPosition. The
 * two share no base interface, so code that handles both must handle each type separately. Items
 * are object values under string keys, the typed getters are limited to reference types, and
 * appearance comes from background and highlight names, their colors, text color, padding and an
 * animation flag.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Enums;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  public interface ILogicPopupMenu : ILogicElement
  {
    void InvokeOnSelectionChanged(string selection);

    event EventHandler<SelectionChangedEventArgs> OnSelectionChanged;

    void Add(string key, object value);
    void Remove(string key);
    T Get<T>(string key) where T : class;
    T GetSelectedItem<T>() where T : class;

    object Get(string key);
    string Text { get; set; }
    string Background { get; set; }
    string Highlight { get; set; }
    Vector2 Padding { get; set; }
    bool IsAnimated { get; set; }
    Color TextColor { get; set; }
    Color BackgroundColor { get; set; }
    Color HighlightColor { get; set; }
    bool IsOpen { get; }
    Position MenuPosition { get; set; }
  }
}
