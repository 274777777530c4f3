/*
 * Sprite element adding a readable and writable Vector2 size to ILogicSpriteBase.
 */
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  public interface ILogicSprite : ILogicSpriteBase
  {
    Vector2 Size { get; set; }
  }
}
