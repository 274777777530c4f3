/*
 * Popup list that stores items as string keys mapped to object values: Add and Remove work by key.
 * Get returns the value for a key either as object or as T, and T must be a reference type because
 * of the class constraint. GetSelectedItem has the same constraint. InvokeOnSelectionChanged takes
 * a selection string and pairs with OnSelectionChanged. ListPosition picks Auto, Above or Below.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Enums;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  public interface ILogicPopupList : ILogicElement
  {
    void Add(string key, object value);
    void Remove(string key);
    T Get<T>(string key) where T : class;

    void InvokeOnSelectionChanged(string selection);

    event EventHandler<SelectionChangedEventArgs> OnSelectionChanged;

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
    Position ListPosition { get; set; }
  }
}
