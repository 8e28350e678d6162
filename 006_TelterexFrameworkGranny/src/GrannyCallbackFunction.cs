/*
 * Lists the math functions that scalar callback parameters may use, and describes each one with a
 * Description attribute.
 */
using System.ComponentModel;

namespace Telterex.Framework.Granny
{
	/// <summary>
	/// Defines supported math functions for scalar callback parameters.
	/// </summary>
	public enum GrannyCallbackFunction
	{
		/// <summary>
		/// Only Negate, Add, Multiply and Sine carry MinValue and Stride. Their values are: Negate
		/// 1 and 1, Add and Multiply 2 and 4, and Sine 2 and 2.
		/// </summary>
		[Description("Negates the input value"), MinValue(1), Stride(1)] Negate = 0,
		[Description("Adds the input values"), MinValue(2), Stride(4)] Add = 1,
		[Description("Multiplies the input values"), MinValue(2), Stride(4)] Multiply = 2,
		[Description("Outputs a sine curve"), MinValue(2), Stride(2)] Sine = 3,
		[Description("Outputs the value specified by the variable")] Variable = 4,
		[Description("Outputs a value between 0..1 based on the time in state ({state time}/time)")] BlendTime = 5,
		[Description("EC code associated with the animation")] EventCode = 6,
		[Description("Outputs the current value from the specified path option")] PathOption = 7
	};
}
