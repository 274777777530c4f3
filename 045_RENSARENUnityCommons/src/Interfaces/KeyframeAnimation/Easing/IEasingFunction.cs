namespace RENSAREN.UnityCommons.Interfaces.KeyframeAnimation.Easing
{
    /// <summary>
    /// Maps normalized progress to eased progress; overshooting eases return values outside [0, 1].
    /// </summary>
    public interface IEasingFunction
    {
        /// <summary>
        /// Convert a normalized domain [0, 1] into an appropriate range depending on the shape of the ease function.
        /// </summary>
        /// <param name="p">A number in [0, 1]</param>
        /// <returns>A number typically in [0, 1], but can be outside the range too</returns>
        /// <example>LinearEase.Ease(0) == 0; LinearEase.Ease(1.0) == 1.0; LinearEase.Ease(0.42) == 0.42;</example>
        float Ease(float p);
    }
}
