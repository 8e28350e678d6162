using System;

namespace Telterex.Framework
{
	/// <summary>
	/// Who runs the tools. InHouse is true only when the environment variable TELTEREX_INHOUSE is "1".
	/// </summary>
	public static class UserInfo
	{
		public static bool InHouse
		{
			get { return Environment.GetEnvironmentVariable( "TELTEREX_INHOUSE" ) == "1"; }
		}
	}
}
