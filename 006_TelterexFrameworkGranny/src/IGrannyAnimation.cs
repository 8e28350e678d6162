using System.Collections.Generic;

namespace Telterex.Framework.Granny
{
	public interface IGrannyAnimation
	{
		string Name { get; set; }
		/// <summary>The event codes the asset document gives this animation.</summary>
		List<int> EventCodes { get; }
		float Duration { get; }
		float TimeStep { get; }
		float Oversampling { get; }

		/// <summary>
		/// The bone's world matrix (4x4, row by row; 12..14 the translation) at the time, with the
		/// model posed by this animation.
		/// </summary>
		float[] SampleBone(IGrannyModel model, string bone, float time);
	}
}
