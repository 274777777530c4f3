/*
 * Declares the LinearValueInterpolator class, which has no members.
 */
namespace RENSAREN.Client.UserInterface.Animations
{
  public class LinearValueInterpolator
  {
  }
}
