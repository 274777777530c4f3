/*
 * Fourteen triggers numbered 0 to 13 in declaration order; hover, press, activate and select each
 * also have True and False variants.
 */
namespace Dalvevio.Unity.NGUI.Internal
{
  public enum Trigger
  {
    OnClick,
    OnHover,
    OnPress,
    OnHoverTrue,
    OnHoverFalse,
    OnPressTrue,
    OnPressFalse,
    OnActivate,
    OnActivateTrue,
    OnActivateFalse,
    OnDoubleClick,
    OnSelect,
    OnSelectTrue,
    OnSelectFalse
  }
}
