/*
 * Names the path options, from Alpha through Direction, numbered from zero in declaration order.
 */
using System;

namespace Telterex.Framework.Granny.State
{
	public enum PathOption
	{
		Alpha,
		Beta,
		Gamma,
		Delta,
		Action,
		Epsilon,
		Zeta,
		Blend,
		Direction
	};

}
