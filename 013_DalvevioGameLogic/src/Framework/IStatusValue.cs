using Dalvevio.GameLogic.Effects;

namespace Dalvevio.GameLogic.Framework
{
	public interface IStatusValue : IIdentifiable
	{
		float Current { get; }
		/// <summary>
		/// Both return feedback describing the change in Current.
		/// </summary>
		StatusValueChangedFeedback Modify(float delta);
		void Reset();
		StatusValueChangedFeedback Set(float value);

		/// <summary>
		/// By assigning a IFloatFunction to this property you apply a cap to the maximum Current value.
		/// </summary>
		IFloatFunction CapValueFunction { get; set; }
	}
}
