/*
 * Declares a named parameter block that can be switched on or off. Variables are added to it as
 * values, which are then read or written by name, or read with their type by index.
 */
using System;


namespace Telterex.Framework.Granny
{
	public interface IFGXParameterSet
	{
		string ParamBlock { get; set; }
		int ParamCount { get; }
		bool ParamActive { get; set; }

		void AddParameter(Telterex.Framework.FirePlace.FSLVariable kVar);
		void SetParameterValue(String szName, Object Value);
		Object GetParameterValue(String szName);
		Object GetParameterValue(Int32 iIndex);
		Telterex.Framework.FirePlace.DATA_TYPE GetParameterType(Int32 iIndex);
	}
}
