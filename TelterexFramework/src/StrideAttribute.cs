using System;

namespace Telterex.Framework
{
	/// <summary>A count of elements (e.g. the most parameters a function takes); see ReflectionHelper.GetStride.</summary>
	[AttributeUsage( AttributeTargets.All )]
	public class StrideAttribute : Attribute
	{
		public StrideAttribute( int stride )
		{
			Stride = stride;
		}

		public int Stride { get; private set; }
	}
}
