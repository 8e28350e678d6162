using System.Collections.Generic;

namespace Telterex.Framework.Granny
{
	/// <summary>
	/// Provides parameter input for convenience in the absence of natively supported
	/// Granny asset database integration.
	/// </summary>
	public interface IGrannyNameProvider
	{
		/// <summary>
		/// Both lookups take the integer event code: this one returns its display name, and the
		/// next returns its full EventCodeType entry.
		/// </summary>
		string GetEventCodeName(int eventCode);
		EventCodeType FindEventCodeType(int eventCode);

		/// <summary>
		/// Retrieves a list of pre-identified event codes
		/// </summary>
		List<EventCodeType> EventCodes { get; }

		/// <summary>
		/// Retrieves a list of pre-identified bone names
		/// </summary>
		List<string> BoneNames { get; }

		/// <summary>
		/// Retrieves a list of pre-identified track or track mask name.
		/// </summary>
		List<string> TrackNames { get; }

		/// <summary>
		/// Retrieves a list of assets supported by the asset provider.
		/// </summary>
		List<string> GetAssets(AssetResourceType type);
	}
}
